/*
 * Empty IPreislistenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Preisliste
{
    public interface IPreislistenService
    {
    }

    public class PreislistenService : IPreislistenService
    {
        private readonly HttpClient _httpClient;

        public PreislistenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
