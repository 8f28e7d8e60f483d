/*
 * Declares the empty ICalculationDataService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Stammdaten.CalculationData
{
    public interface ICalculationDataService
    {
    }

    public class CalculationDataService : ICalculationDataService
    {
        private readonly HttpClient _httpClient;

        public CalculationDataService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
