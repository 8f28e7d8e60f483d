/*
 * Empty IV3WhitelistService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3WhitelistService
    {
    }

    public class V3WhitelistService : IV3WhitelistService
    {
        private readonly HttpClient _httpClient;

        public V3WhitelistService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
