// Stand-in for the AG API and its token server, for the example and the tests; not the real
// service. POST /connect/token issues random bearer tokens for the client id and secret in
// appsettings.json; every other request needs one of them and gets its own request echoed.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Concurrent;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Text;

namespace ApiAgServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Create(args).Run();
        }

        /// <summary>
        /// Builds the stand-in; the tests start it in-process with "--urls http://127.0.0.1:0".
        /// </summary>
        public static WebApplication Create(string[] args)
        {
            var app = WebApplication.CreateBuilder(args).Build();
            var issued = new ConcurrentDictionary<string, string>();

            app.MapPost("/connect/token", (HttpRequest request, IFormCollection form) =>
            {
                string clientId = null;
                string clientSecret = null;
                if (AuthenticationHeaderValue.TryParse(request.Headers.Authorization, out var header) && header.Scheme == "Basic")
                {
                    var pair = Encoding.UTF8.GetString(Convert.FromBase64String(header.Parameter ?? "")).Split(':', 2);
                    clientId = Uri.UnescapeDataString(pair[0]);
                    clientSecret = pair.Length == 2 ? Uri.UnescapeDataString(pair[1]) : null;
                }
                if (clientId != app.Configuration["ClientId"] || clientSecret != app.Configuration["ClientSecret"])
                {
                    return Results.BadRequest(new { error = "invalid_client" });
                }

                var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(32));
                string scope = form["scope"];
                issued[token] = scope;
                return Results.Json(new { access_token = token, token_type = "Bearer", expires_in = 3600, scope });
            }).DisableAntiforgery();

            app.MapFallback((HttpRequest request) =>
            {
                if (!AuthenticationHeaderValue.TryParse(request.Headers.Authorization, out var header) || header.Scheme != "Bearer"
                    || !issued.TryGetValue(header.Parameter ?? "", out var scope))
                {
                    return Results.Unauthorized();
                }
                return Results.Json(new { method = request.Method, path = request.Path.Value, userAgent = request.Headers.UserAgent.ToString(), scope });
            });

            return app;
        }
    }
}
