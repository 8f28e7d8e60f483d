/*
 * Registers the library in two ways, from configuration keys under "ApiAg" and from settings
 * objects, then asks the factory for named clients and checks the JSON the server echoes back. The
 * echo shows the resolved path, the scope stored with the presented token and the User-Agent
 * header. A wrong client secret is checked to surface as an exception instead of a response. All
 * tests share one server that the fixture starts before the first test and stops after the last.
 */
using Api.Ag.Client.Extensions;
using Api.Ag.Client.Services;
using Api.Ag.Client.Services.Etiketten;
using Api.Ag.Client.Settings;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using Xunit;

namespace Api.Ag.Client.Tests
{
    /// <summary>
    /// Requests through the registered clients against the stand-in AG server in stubs/ApiAgServer,
    /// started in-process on a free loopback port.
    /// </summary>
    public class AuthorizedRequestTests : IClassFixture<AuthorizedRequestTests.StandIn>
    {
        /// <summary>
        /// xUnit builds one instance for the whole class, awaits InitializeAsync before any test
        /// and DisposeAsync after all of them.
        /// </summary>
        public class StandIn : IAsyncLifetime
        {
            /// <summary>
            /// Port 0 lets the operating system choose a free port; the real address appears in
            /// App.Urls only after StartAsync.
            /// </summary>
            public WebApplication App { get; } = ApiAgServer.Program.Create(new[] { "--urls", "http://127.0.0.1:0" });

            public Task InitializeAsync()
            {
                return App.StartAsync();
            }

            public Task DisposeAsync()
            {
                return App.DisposeAsync().AsTask();
            }
        }

        private readonly WebApplication _standIn;
        private readonly string _url;

        public AuthorizedRequestTests(StandIn standIn)
        {
            _standIn = standIn.App;
            _url = standIn.App.Urls.Single() + "/";
        }

        [Fact]
        public async Task RegisteredFromConfiguration_RequestCarriesATokenWithTheConfiguredScope()
        {
            // Client id and secret are copied from the server's own configuration, so its token
            // endpoint accepts them and issues a token.
            var configuration = new ConfigurationBuilder().AddInMemoryCollection(new Dictionary<string, string>
            {
                ["ApiAg:AuthSettings:TokenEndpoint"] = _url + "connect/token",
                ["ApiAg:AuthSettings:ClientId"] = _standIn.Configuration["ClientId"],
                ["ApiAg:AuthSettings:ClientSecret"] = _standIn.Configuration["ClientSecret"],
                ["ApiAg:AuthSettings:Scopes"] = "ag.config",
                ["ApiAg:ServiceSettings:ServiceUrl"] = _url,
                ["ApiAg:ServiceSettings:AppName"] = "Tests"
            }).Build();
            using var provider = new ServiceCollection().RegisterAgApiClient(configuration).BuildServiceProvider();

            var echo = await GetAsync(provider, nameof(IEtikettenService), "etiketten");

            // "etiketten" resolved against the configured ServiceUrl arrives as "/etiketten".
            Assert.Equal("/etiketten", echo.GetProperty("path").GetString());
            // The server stores the requested scope with each token it issues and echoes it back,
            // so "ag.config" proves the configured scope reached the token request.
            Assert.Equal("ag.config", echo.GetProperty("scope").GetString());
        }

        [Fact]
        public async Task RegisteredFromSettings_RequestIsAuthorizedWithTheClientsUserAgent()
        {
            using var provider = Register(_standIn.Configuration["ClientSecret"]);

            // Both requests use the same registration but different client names, so their headers
            // can differ.
            var ordinary = await GetAsync(provider, "ag_v3configservice", "v3/config");
            var dsgvo = await GetAsync(provider, nameof(IDsgvoService), "dsgvo");

            // Clients other than the Dsgvo one send "Api.Ag.Client"; the Dsgvo client sends
            // AppName, here "Tests".
            Assert.Equal("Api.Ag.Client", ordinary.GetProperty("userAgent").GetString());
            Assert.Equal("Tests", dsgvo.GetProperty("userAgent").GetString());
        }

        [Fact]
        public async Task WrongClientSecret_RequestFailsWithTheTokenErrorAndIsNotSent()
        {
            using var provider = Register("wrong");
            var client = provider.GetRequiredService<IHttpClientFactory>().CreateClient(nameof(IEtikettenService));

            // The token endpoint answers 400 with "invalid_client"; the handler throws before
            // sending, so no 401 response is returned.
            var error = await Assert.ThrowsAsync<InvalidOperationException>(() => client.GetAsync("etiketten"));

            Assert.Contains("invalid_client", error.Message);
        }

        private ServiceProvider Register(string clientSecret)
        {
            return new ServiceCollection().RegisterAgApiClient(
                new ServiceSettings { ServiceUrl = _url, AppName = "Tests" },
                new AuthSettings
                {
                    TokenEndpoint = _url + "connect/token",
                    ClientId = _standIn.Configuration["ClientId"],
                    ClientSecret = clientSecret,
                    Scopes = "ag.api"
                }).BuildServiceProvider();
        }

        private static async Task<JsonElement> GetAsync(ServiceProvider provider, string clientName, string path)
        {
            // The server returns 200 only for a bearer token it issued itself and 401 otherwise.
            using var response = await provider.GetRequiredService<IHttpClientFactory>().CreateClient(clientName).GetAsync(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return await response.Content.ReadFromJsonAsync<JsonElement>();
        }
    }
}
