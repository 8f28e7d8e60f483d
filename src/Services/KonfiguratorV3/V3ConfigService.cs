/*
 * Empty IV3ConfigService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3ConfigService
    {
    }

    public class V3ConfigService : IV3ConfigService
    {
        private readonly HttpClient _httpClient;

        public V3ConfigService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
