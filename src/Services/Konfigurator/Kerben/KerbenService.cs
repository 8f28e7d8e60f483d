/*
 * Empty IKerbenService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Kerben
{
    public interface IKerbenService
    {
    }

    public class KerbenService : IKerbenService
    {
        private readonly HttpClient _httpClient;

        public KerbenService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
