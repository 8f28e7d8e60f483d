/*
 * Empty IV3SteinService contract, distinct from ISteinService, and a class whose constructor only
 * stores its HttpClient.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3SteinService
    {
    }

    public class V3SteinService : IV3SteinService
    {
        private readonly HttpClient _httpClient;

        public V3SteinService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
