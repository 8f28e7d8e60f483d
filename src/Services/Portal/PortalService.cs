/*
 * Empty IPortalService contract and its implementation, which only keeps the HttpClient passed to
 * its constructor.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Portal
{
    public interface IPortalService
    {
    }

    public class PortalService : IPortalService
    {
        private readonly HttpClient _httpClient;

        public PortalService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
