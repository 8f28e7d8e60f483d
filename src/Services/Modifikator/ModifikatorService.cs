/*
 * Empty IModifikatorService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Modifikator
{
    public interface IModifikatorService
    {
    }

    public class ModifikatorService : IModifikatorService
    {
        private readonly HttpClient _httpClient;

        public ModifikatorService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
