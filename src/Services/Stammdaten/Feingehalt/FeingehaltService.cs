/*
 * Declares the empty IFeingehaltService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Feingehalt
{
    public interface IFeingehaltService
    {
    }

    public class FeingehaltService : IFeingehaltService
    {
        private readonly HttpClient _httpClient;

        public FeingehaltService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
