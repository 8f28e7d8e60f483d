/*
 * Empty IVertreterService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Vertreter
{
    public interface IVertreterService
    {
    }

    public class VertreterService : IVertreterService
    {
        private readonly HttpClient _httpClient;

        public VertreterService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
