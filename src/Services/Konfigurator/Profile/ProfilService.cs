/*
 * Empty IProfilService contract, sharing its namespace with IProfilImageService, and a class that
 * only stores its HttpClient.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Profile
{
    public interface IProfilService
    {
    }

    public class ProfilService : IProfilService
    {
        private readonly HttpClient _httpClient;

        public ProfilService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
