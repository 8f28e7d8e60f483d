/*
 * Declares the empty IDebitorenConfigService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.DebitorConfig
{
    public interface IDebitorenConfigService
    {
    }

    public class DebitorenConfigService : IDebitorenConfigService
    {
        private readonly HttpClient _httpClient;

        public DebitorenConfigService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
