/*
 * Empty IDsgvoService contract and its implementation, which only keeps the HttpClient passed to
 * its constructor.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services
{
    public interface IDsgvoService
    {
    }

    public class DsgvoService : IDsgvoService
    {
        private readonly HttpClient _httpClient;

        public DsgvoService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
