/*
 * Declares the empty IV3MetallPreisService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3MetallPreisService
    {
    }

    public class V3MetallPreisService : IV3MetallPreisService
    {
        private readonly HttpClient _httpClient;

        public V3MetallPreisService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
