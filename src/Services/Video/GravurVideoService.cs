/*
 * Empty IGravurVideoService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Video
{
    public interface IGravurVideoService
    {
    }

    public class GravurVideoService : IGravurVideoService
    {
        private readonly HttpClient _httpClient;

        public GravurVideoService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
