/*
 * Declares the empty IStuecklistenService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Stuecklisten
{
    public interface IStuecklistenService
    {
    }

    public class StuecklistenService : IStuecklistenService
    {
        private readonly HttpClient _httpClient;

        public StuecklistenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
