/*
 * Each constant's value is the same as its own name. Because they are const, their values are
 * compiled into any referencing assembly, so a change here takes effect there only after that
 * assembly is rebuilt.
 */
namespace SolmeZaOAuthCommon
{
    public class OAuthWebsocketVerbs
    {
        public const string StartOAuthProcess = "StartOAuthProcess";
        public const string ClientNotificationProgress = "ClientNotificationProgress";
        public const string ClientNotificationFailed = "ClientNotificationFailed";
        public const string ClientNotificationComplete = "ClientNotificationComplete";
        public const string ClientNotificationOAuthOneComplete = "ClientNotificationOAuthOneComplete";
    }
}
