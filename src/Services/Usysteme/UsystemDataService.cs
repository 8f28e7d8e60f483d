/*
 * Empty IUsystemDataService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Usysteme
{
    public interface IUsystemDataService
    {
    }

    public class UsystemDataService : IUsystemDataService
    {
        private readonly HttpClient _httpClient;

        public UsystemDataService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
