/*
 * Declares the empty ISternenhimmelService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Sternenhimmel
{
    public interface ISternenhimmelService
    {
    }

    public class SternenhimmelService : ISternenhimmelService
    {
        private readonly HttpClient _httpClient;

        public SternenhimmelService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
