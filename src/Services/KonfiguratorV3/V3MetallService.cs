/*
 * Empty IV3MetallService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3MetallService
    {
    }

    public class V3MetallService : IV3MetallService
    {
        private readonly HttpClient _httpClient;

        public V3MetallService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
