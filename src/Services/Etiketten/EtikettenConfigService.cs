/*
 * Declares the empty IEtikettenConfigService contract and a class whose constructor only stores
 * the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Etiketten
{
    public interface IEtikettenConfigService
    {
    }

    public class EtikettenConfigService : IEtikettenConfigService
    {
        private readonly HttpClient _httpClient;

        public EtikettenConfigService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
