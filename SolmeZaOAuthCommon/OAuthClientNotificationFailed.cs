/*
 * Failure notification that adds only a text reason to the inherited client state.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthClientNotificationFailed : OAuthClientNotification
    {
        public string ErrorReason { get; set; }
    }
}
