/*
 * Empty ISubKundenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.SubKunden
{
    public interface ISubKundenService
    {
    }

    public class SubKundenService : ISubKundenService
    {
        private readonly HttpClient _httpClient;

        public SubKundenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
