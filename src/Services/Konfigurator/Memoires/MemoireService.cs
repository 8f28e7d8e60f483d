/*
 * Empty IMemoireService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Memoires
{
    public interface IMemoireService
    {
    }

    public class MemoireService : IMemoireService
    {
        private readonly HttpClient _httpClient;

        public MemoireService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
