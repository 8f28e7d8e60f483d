/*
 * Resolves IEtikettenService and prints its concrete type, then sends one GET through a named
 * factory client and prints the status code and body. Returns 0 for a 2xx status and 1 for any
 * other status or any exception, such as a failed token request.
 */
using Api.Ag.Client.Extensions;
using Api.Ag.Client.Services.Etiketten;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace Api.Ag.Client.Example
{
    public static class Program
    {
        /// <summary>
        /// Registers the library from appsettings.json and the command line, then sends GET to
        /// --Path (default "etiketten") through the client named by --Client.
        /// </summary>
        public static async Task<int> Main(string[] args)
        {
            // The command-line source is added last, so --Path or --Client given there overrides
            // the same key in appsettings.json.
            var configuration = new ConfigurationBuilder()
                .SetBasePath(AppContext.BaseDirectory)
                .AddJsonFile("appsettings.json")
                .AddCommandLine(args)
                .Build();

            var services = new ServiceCollection();
            services.RegisterAgApiClient(configuration);
            using var provider = services.BuildServiceProvider();

            Console.WriteLine(provider.GetRequiredService<IEtikettenService>().GetType().FullName);

            // Without --Client the client name is "IEtikettenService", the same name the tests use
            // for that client.
            var client = provider.GetRequiredService<IHttpClientFactory>().CreateClient(configuration["Client"] ?? nameof(IEtikettenService));
            try
            {
                using var response = await client.GetAsync(configuration["Path"] ?? "etiketten");
                Console.WriteLine((int)response.StatusCode);
                Console.WriteLine(await response.Content.ReadAsStringAsync());
                return response.IsSuccessStatusCode ? 0 : 1;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine(exception.Message);
                return 1;
            }
        }
    }
}
