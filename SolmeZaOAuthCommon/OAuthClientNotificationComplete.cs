/*
 * Success notification with access and refresh tokens, an expiry and a user id, all stored as
 * plain strings.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthClientNotificationComplete : OAuthClientNotification
    {
        public string AccessToken { get; set; }
        public string RefreshToken { get; set; }
        /// <summary>
        /// The expiry is text, so this type sets no format for it.
        /// </summary>
        public string ExpiresAtUtc { get; set; }
        public string UserId { get; set; }
    }
}
