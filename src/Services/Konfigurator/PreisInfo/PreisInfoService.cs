/*
 * Empty IPreisInfoService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.PreisInfo
{
    public interface IPreisInfoService
    {
    }

    public class PreisInfoService : IPreisInfoService
    {
        private readonly HttpClient _httpClient;

        public PreisInfoService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
