/*
 * Empty IV3SteinTypService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3SteinTypService
    {
    }

    public class V3SteinTypService : IV3SteinTypService
    {
        private readonly HttpClient _httpClient;

        public V3SteinTypService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
