/*
 * Declares the empty ICalculationService contract and a class whose constructor only stores the
 * HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.Calculation
{
    public interface ICalculationService
    {
    }

    public class CalculationService : ICalculationService
    {
        private readonly HttpClient _httpClient;

        public CalculationService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
