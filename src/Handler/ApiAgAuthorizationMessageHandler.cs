using Duende.AccessTokenManagement;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;

namespace Api.Ag.Client.Handler
{
    /// <summary>
    /// Sends each request with the bearer token of the client credentials client "ApiAg". The
    /// token manager requests, caches and renews the token; when it has none, GetToken throws the
    /// token error and the request is not sent.
    /// </summary>
    public class ApiAgAuthorizationMessageHandler : DelegatingHandler
    {
        private readonly IClientCredentialsTokenManager _tokenManager;

        public ApiAgAuthorizationMessageHandler(IClientCredentialsTokenManager tokenManager)
        {
            _tokenManager = tokenManager;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            var token = await _tokenManager.GetAccessTokenAsync(ClientCredentialsClientName.Parse("ApiAg"), ct: cancellationToken).GetToken();
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token.AccessToken.ToString());
            return await base.SendAsync(request, cancellationToken);
        }
    }
}
