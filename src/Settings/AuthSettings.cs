/*
 * Token request values: endpoint address, client id and secret, and the scopes to ask for.
 */
namespace Api.Ag.Client.Settings
{
    public class AuthSettings
    {
        public string TokenEndpoint { get; set; }

        public string ClientId { get; set; }

        public string ClientSecret { get; set; }

        public string Scopes { get; set; }
    }
}
