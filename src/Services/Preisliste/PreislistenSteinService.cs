/*
 * Declares the empty IPreislistenSteinService contract and a class whose constructor only stores
 * the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Preisliste
{
    public interface IPreislistenSteinService
    {
    }

    public class PreislistenSteinService : IPreislistenSteinService
    {
        private readonly HttpClient _httpClient;

        public PreislistenSteinService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
