/*
 * Declares the empty IUsystemTextbausteineService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Usysteme
{
    public interface IUsystemTextbausteineService
    {
    }

    public class UsystemTextbausteineService : IUsystemTextbausteineService
    {
        private readonly HttpClient _httpClient;

        public UsystemTextbausteineService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
