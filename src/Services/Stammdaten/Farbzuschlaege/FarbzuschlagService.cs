/*
 * Declares the empty IFarbzuschlagService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Farbzuschlaege
{
    public interface IFarbzuschlagService
    {
    }

    public class FarbzuschlagService : IFarbzuschlagService
    {
        private readonly HttpClient _httpClient;

        public FarbzuschlagService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
