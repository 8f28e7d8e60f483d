/*
 * Empty IDebitorenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Debitoren
{
    public interface IDebitorenService
    {
    }

    public class DebitorenService : IDebitorenService
    {
        private readonly HttpClient _httpClient;

        public DebitorenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
