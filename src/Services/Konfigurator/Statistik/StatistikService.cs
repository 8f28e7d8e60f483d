/*
 * Empty IStatistikService contract and its implementation, whose constructor only stores the
 * HttpClient it receives in a field.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Statistik
{
    public interface IStatistikService
    {
    }

    public class StatistikService : IStatistikService
    {
        private readonly HttpClient _httpClient;

        public StatistikService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
