/*
 * Empty IFassungsService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Fassungen
{
    public interface IFassungsService
    {
    }

    public class FassungsService : IFassungsService
    {
        private readonly HttpClient _httpClient;

        public FassungsService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
