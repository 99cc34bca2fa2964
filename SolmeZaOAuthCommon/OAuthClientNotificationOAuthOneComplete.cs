/*
 * Alternative completion notification: it carries an access token and its secret plus a consumer
 * key and secret, with no refresh token or expiry.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthClientNotificationOAuthOneComplete : OAuthClientNotification
    {
        public string OAuthOneAccessToken { get; set; }
        public string OAuthOneAccessTokenSecret { get; set; }
        public string OAuthOneConsumerKey { get; set; }
        public string OAuthOneConsumerSecret { get; set; }
    }
}
