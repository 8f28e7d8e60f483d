/*
 * Declares the empty ICustomerDocumentService contract and a class implementing it whose
 * constructor only stores the HttpClient it receives.
 */
using System.Net.Http;

namespace Api.Ag.Client.Services.Konfigurator.CustomerDoc
{
    public interface ICustomerDocumentService
    {
    }

    public class CustomerDocumentService : ICustomerDocumentService
    {
        private readonly HttpClient _httpClient;

        public CustomerDocumentService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }
    }
}
