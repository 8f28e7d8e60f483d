/*
 * Empty ITechInfoService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.TechInfo
{
    public interface ITechInfoService
    {
    }

    public class TechInfoService : ITechInfoService
    {
        private readonly HttpClient _httpClient;

        public TechInfoService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
