/*
 * Declares the empty IGravurpreisService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Gravurpreise
{
    public interface IGravurpreisService
    {
    }

    public class GravurpreisService : IGravurpreisService
    {
        private readonly HttpClient _httpClient;

        public GravurpreisService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
