/*
 * Checks the client's dependency-injection setup. One test resolves every interface registered
 * from the services namespace and expects the same-named class without the leading I. The other
 * checks that a distributed cache the host registered first is still the one resolved.
 */
using Api.Ag.Client.Extensions;
using Api.Ag.Client.Settings;
using Microsoft.Extensions.Caching.Distributed;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using System.Linq;
using Xunit;

namespace Api.Ag.Client.Tests
{
    public class RegistrationTests
    {
        /// <summary>
        /// Loopback addresses on port 1; the tests only build and resolve services.
        /// </summary>
        private static readonly ServiceSettings _serviceSettings = new ServiceSettings { ServiceUrl = "http://127.0.0.1:1/", AppName = "Tests" };
        private static readonly AuthSettings _authSettings = new AuthSettings { TokenEndpoint = "http://127.0.0.1:1/connect/token", ClientId = "id", ClientSecret = "secret", Scopes = "api" };

        [Fact]
        public void EveryRegisteredServiceResolvesToItsClass()
        {
            var services = new ServiceCollection().RegisterAgApiClient(_serviceSettings, _authSettings);
            // StartsWith also matches sub-namespaces, and Distinct counts an interface registered
            // more than once only once.
            var interfaces = services
                .Select(x => x.ServiceType)
                .Where(x => x.IsInterface && x.Namespace.StartsWith("Api.Ag.Client.Services"))
                .Distinct()
                .ToList();
            using var provider = services.BuildServiceProvider();

            // Pins the number of distinct service interfaces, so adding or removing a service must
            // change it.
            Assert.Equal(65, interfaces.Count);
            foreach (var serviceInterface in interfaces)
            {
                var service = provider.GetRequiredService(serviceInterface);
                // For example, Api.Ag.Client.Services.IFooService must resolve to
                // Api.Ag.Client.Services.FooService; Substring(1) drops the I.
                Assert.Equal(serviceInterface.Namespace + "." + serviceInterface.Name.Substring(1), service.GetType().FullName);
            }
        }

        [Fact]
        public void DistributedCacheRegisteredByTheHostIsKept()
        {
            var hostCache = new MemoryDistributedCache(Options.Create(new MemoryDistributedCacheOptions()));
            var services = new ServiceCollection().AddSingleton<IDistributedCache>(hostCache);

            using var provider = services.RegisterAgApiClient(_serviceSettings, _authSettings).BuildServiceProvider();

            // The provider resolves the last registration, so this fails if registration adds its
            // own IDistributedCache.
            Assert.Same(hostCache, provider.GetRequiredService<IDistributedCache>());
        }
    }
}
