/*
 * Empty ISteinService contract, distinct from IV3SteinService, and a class whose constructor only
 * stores its HttpClient.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Steine
{
    public interface ISteinService
    {
    }

    public class SteinService : ISteinService
    {
        private readonly HttpClient _httpClient;

        public SteinService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
