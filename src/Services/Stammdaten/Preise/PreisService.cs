/*
 * Empty IPreisService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Preise
{
    public interface IPreisService
    {
    }

    public class PreisService : IPreisService
    {
        private readonly HttpClient _httpClient;

        public PreisService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
