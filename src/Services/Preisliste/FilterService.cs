/*
 * Empty IFilterService contract and its implementation, which only keeps the HttpClient passed to
 * its constructor.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Preisliste
{
    public interface IFilterService
    {
    }

    public class FilterService : IFilterService
    {
        private readonly HttpClient _httpClient;

        public FilterService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
