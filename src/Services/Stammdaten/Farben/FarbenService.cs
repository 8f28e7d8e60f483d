/*
 * Empty IFarbenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Farben
{
    public interface IFarbenService
    {
    }

    public class FarbenService : IFarbenService
    {
        private readonly HttpClient _httpClient;

        public FarbenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
