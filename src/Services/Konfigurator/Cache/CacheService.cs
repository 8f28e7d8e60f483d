/*
 * Empty ICacheService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Cache
{
    public interface ICacheService
    {
    }

    public class CacheService : ICacheService
    {
        private readonly HttpClient _httpClient;

        public CacheService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
