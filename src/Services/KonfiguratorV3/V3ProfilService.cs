/*
 * Empty IV3ProfilService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.KonfiguratorV3
{
    public interface IV3ProfilService
    {
    }

    public class V3ProfilService : IV3ProfilService
    {
        private readonly HttpClient _httpClient;

        public V3ProfilService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
