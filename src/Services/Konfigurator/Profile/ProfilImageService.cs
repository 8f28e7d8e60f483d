/*
 * Empty IProfilImageService contract, sharing its namespace with IProfilService, and a class that
 * only stores its HttpClient.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Profile
{
    public interface IProfilImageService
    {
    }

    public class ProfilImageService : IProfilImageService
    {
        private readonly HttpClient _httpClient;

        public ProfilImageService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
