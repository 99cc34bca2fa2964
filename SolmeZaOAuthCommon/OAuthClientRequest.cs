/*
 * Request that pairs a client state with an authenticator type string and a
 * SolmeZaStoreAuthRequest.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthClientRequest
    {
        public OAuthClientState OAuthClientState { get; set; }
        public string AuthenticatorType { get; set; }
        public SolmeZaStoreAuthRequest ClientSolmeZaStoreAuthRequest { get; set; }
    }
}
