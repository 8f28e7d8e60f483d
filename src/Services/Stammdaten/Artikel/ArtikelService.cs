/*
 * Empty IArtikelService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Artikel
{
    public interface IArtikelService
    {
    }

    public class ArtikelService : IArtikelService
    {
        private readonly HttpClient _httpClient;

        public ArtikelService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
