/*
 * Declares the empty IOberflaechenService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Oberflaechen
{
    public interface IOberflaechenService
    {
    }

    public class OberflaechenService : IOberflaechenService
    {
        private readonly HttpClient _httpClient;

        public OberflaechenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
