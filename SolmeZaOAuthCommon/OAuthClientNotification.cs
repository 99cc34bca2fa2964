/*
 * Base notification type that holds one client state, which every notification subclass shown here
 * inherits.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthClientNotification
    {
        public OAuthClientState OAuthClientState { get; set; }
    }
}
