/*
 * Declares the empty IArtikelZusatzService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.ArtikelZusatz
{
    public interface IArtikelZusatzService
    {
    }

    public class ArtikelZusatzService : IArtikelZusatzService
    {
        private readonly HttpClient _httpClient;

        public ArtikelZusatzService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
