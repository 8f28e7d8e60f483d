/*
 * Empty IMetallService contract, distinct from the same-named one in Stammdaten.Metall, and a
 * class storing its HttpClient.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Metalle
{
    public interface IMetallService
    {
    }

    public class MetallService : IMetallService
    {
        private readonly HttpClient _httpClient;

        public MetallService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
