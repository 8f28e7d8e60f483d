/*
 * Declares the empty IFassungenMetallBlacklistService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.FassungenMetallBlacklist
{
    public interface IFassungenMetallBlacklistService
    {
    }

    public class FassungenMetallBlacklistService : IFassungenMetallBlacklistService
    {
        private readonly HttpClient _httpClient;

        public FassungenMetallBlacklistService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
