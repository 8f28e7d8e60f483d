/*
 * Declares the empty IUsystemDocumentService contract and a class whose constructor only stores
 * the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Usysteme
{
    public interface IUsystemDocumentService
    {
    }

    public class UsystemDocumentService : IUsystemDocumentService
    {
        private readonly HttpClient _httpClient;

        public UsystemDocumentService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
