/*
 * Empty IWaehrungsService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Waehrungen
{
    public interface IWaehrungsService
    {
    }

    public class WaehrungsService : IWaehrungsService
    {
        private readonly HttpClient _httpClient;

        public WaehrungsService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
