namespace SolmeZaOAuthCommon
{
    public class OAuthClientNotificationComplete : OAuthClientNotification
    {
        /// <summary>
        /// Token sent to the client when the OAuth flow completes successfully.
        /// </summary>
        public string AccessToken { get; set; }
    }
}
