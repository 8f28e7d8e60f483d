/*
 * Declares the empty IPhotokartenVerwaltungService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services
{
    public interface IPhotokartenVerwaltungService
    {
    }

    public class PhotokartenVerwaltungService : IPhotokartenVerwaltungService
    {
        private readonly HttpClient _httpClient;

        public PhotokartenVerwaltungService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
