/*
 * Declares the empty IArtikelgruppenService contract and a class implementing it whose constructor
 * only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Artikelgruppen
{
    public interface IArtikelgruppenService
    {
    }

    public class ArtikelgruppenService : IArtikelgruppenService
    {
        private readonly HttpClient _httpClient;

        public ArtikelgruppenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
