/*
 * Empty IEtikettenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Etiketten
{
    public interface IEtikettenService
    {
    }

    public class EtikettenService : IEtikettenService
    {
        private readonly HttpClient _httpClient;

        public EtikettenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
