/*
 * Declares the empty IOberflaecheProfilformBlacklistService contract and a class implementing it
 * whose constructor only stores the HttpClient it receives; no other members exist.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.OberflaecheProfilformBlacklist
{
    public interface IOberflaecheProfilformBlacklistService
    {
    }

    public class OberflaecheProfilformBlacklistService : IOberflaecheProfilformBlacklistService
    {
        private readonly HttpClient _httpClient;

        public OberflaecheProfilformBlacklistService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
