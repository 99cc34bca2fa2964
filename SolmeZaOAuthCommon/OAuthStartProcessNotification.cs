/*
 * Message that pairs the client state with a store-authenticated flag, a request URI string and an
 * authenticator type.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthStartProcessNotification
    {
        public OAuthClientState OAuthClientState { get; set; }

        public bool SolmeZaStoreIsAuthenticated { get; set; }
        public string OAuthRequestUri { get; set; }
        public string AuthenticatorType { get; set; }
    }
}
