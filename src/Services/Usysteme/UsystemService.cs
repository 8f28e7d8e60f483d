/*
 * Empty IUsystemService contract and its implementation, which only keeps the HttpClient passed to
 * its constructor.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Usysteme
{
    public interface IUsystemService
    {
    }

    public class UsystemService : IUsystemService
    {
        private readonly HttpClient _httpClient;

        public UsystemService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
