/*
 * Declares the empty IUsystemUmsatzService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Usysteme
{
    public interface IUsystemUmsatzService
    {
    }

    public class UsystemUmsatzService : IUsystemUmsatzService
    {
        private readonly HttpClient _httpClient;

        public UsystemUmsatzService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
