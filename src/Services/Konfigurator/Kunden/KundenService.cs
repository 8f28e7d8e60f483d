/*
 * Empty IKundenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Kunden
{
    public interface IKundenService
    {
    }

    public class KundenService : IKundenService
    {
        private readonly HttpClient _httpClient;

        public KundenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
