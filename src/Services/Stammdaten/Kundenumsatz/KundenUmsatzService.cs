/*
 * Declares the empty IKundenUmsatzService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Kundenumsatz
{
    public interface IKundenUmsatzService
    {
    }

    public class KundenUmsatzService : IKundenUmsatzService
    {
        private readonly HttpClient _httpClient;

        public KundenUmsatzService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
