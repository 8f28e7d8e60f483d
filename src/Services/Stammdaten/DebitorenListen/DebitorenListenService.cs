/*
 * Declares the empty IDebitorenListenService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.DebitorenListen
{
    public interface IDebitorenListenService
    {
    }

    public class DebitorenListenService : IDebitorenListenService
    {
        private readonly HttpClient _httpClient;

        public DebitorenListenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
