/*
 * Empty ILaenderService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.Laender
{
    public interface ILaenderService
    {
    }

    public class LaenderService : ILaenderService
    {
        private readonly HttpClient _httpClient;

        public LaenderService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
