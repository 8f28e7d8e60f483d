/*
 * Declares the empty IArtikelBeschreibungService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Artikelbeschreibung
{
    public interface IArtikelBeschreibungService
    {
    }

    public class ArtikelBeschreibungService : IArtikelBeschreibungService
    {
        private readonly HttpClient _httpClient;

        public ArtikelBeschreibungService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
