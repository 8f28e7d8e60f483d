/*
 * Declares the empty IFassungOberflaechenBlacklistService contract and a class implementing it
 * whose constructor only stores the HttpClient it receives; no other members exist.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.FassungOberflaechenBlacklist
{
    public interface IFassungOberflaechenBlacklistService
    {
    }

    public class FassungOberflaechenBlacklistService : IFassungOberflaechenBlacklistService
    {
        private readonly HttpClient _httpClient;

        public FassungOberflaechenBlacklistService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
