/*
 * Empty IV3JuwelierService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3JuwelierService
    {
    }

    public class V3JuwelierService : IV3JuwelierService
    {
        private readonly HttpClient _httpClient;

        public V3JuwelierService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
