/*
 * Progress notification that adds a free-text message to the inherited client state.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthClientNotificationProgress : OAuthClientNotification
    {
        public string Message { get; set; }
    }
}
