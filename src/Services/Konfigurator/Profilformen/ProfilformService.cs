/*
 * Declares the empty IProfilformService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Profilformen
{
    public interface IProfilformService
    {
    }

    public class ProfilformService : IProfilformService
    {
        private readonly HttpClient _httpClient;

        public ProfilformService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
