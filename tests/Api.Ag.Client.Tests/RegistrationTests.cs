using Api.Ag.Client.Extensions;
using Api.Ag.Client.Settings;
using Microsoft.Extensions.DependencyInjection;
using System.Linq;
using Xunit;

namespace Api.Ag.Client.Tests
{
    public class RegistrationTests
    {
        [Fact]
        public void EveryRegisteredServiceResolvesToItsClass()
        {
            var services = new ServiceCollection().RegisterAgApiClient(
                new ServiceSettings { ServiceUrl = "http://127.0.0.1:1/", AppName = "Tests" },
                new AuthSettings { TokenEndpoint = "http://127.0.0.1:1/connect/token", ClientId = "id", ClientSecret = "secret", Scopes = "api" });
            var interfaces = services
                .Select(x => x.ServiceType)
                .Where(x => x.IsInterface && x.Namespace.StartsWith("Api.Ag.Client.Services"))
                .Distinct()
                .ToList();
            using var provider = services.BuildServiceProvider();

            Assert.Equal(65, interfaces.Count);
            foreach (var serviceInterface in interfaces)
            {
                var service = provider.GetRequiredService(serviceInterface);
                Assert.Equal(serviceInterface.Namespace + "." + serviceInterface.Name.Substring(1), service.GetType().FullName);
            }
        }
    }
}
