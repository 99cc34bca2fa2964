// Stand-in for the vendor's sign-in hub, which is not rebuilt here: it hosts the hub at
// /hubs/oauth and a callback page that stands in for the provider's redirect.
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using SolmeZaOAuthCommon;

namespace OAuthHub
{
    public static class HubServer
    {
        // The application's OAuth 1 consumer, made anew at each start.
        private static readonly string ConsumerKey = NewToken();
        private static readonly string ConsumerSecret = NewToken();

        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// Starts the hub in this process on the given address; port 0 takes a free port, which
        /// app.Urls then names.
        /// </summary>
        public static async Task<WebApplication> StartAsync(string url = "http://127.0.0.1:0")
        {
            var app = Build(new[] { "--urls", url });
            await app.StartAsync();
            return app;
        }

        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddSignalR();
            var app = builder.Build();
            app.MapHub<SignInHub>("/hubs/oauth");

            // The provider's redirect: state is the request id; code, oauth_token with
            // oauth_verifier, or error say how the sign-in ended.
            app.MapGet("/callback", async (HttpRequest request, IHubContext<SignInHub> hub) =>
            {
                var query = request.Query;
                var state = new OAuthClientState(Guid.Parse(query["state"]));
                var group = hub.Clients.Group(state.FormattedRequestId);

                if (query.ContainsKey("error"))
                {
                    await group.SendAsync(OAuthWebsocketVerbs.ClientNotificationFailed,
                        new OAuthClientNotificationFailed { OAuthClientState = state, ErrorReason = query["error"] });
                    return Results.Text("Sign-in failed.");
                }

                object complete;
                string verb;
                if (query.ContainsKey("code"))
                {
                    verb = OAuthWebsocketVerbs.ClientNotificationComplete;
                    complete = new OAuthClientNotificationComplete
                    {
                        OAuthClientState = state,
                        AccessToken = NewToken(),
                        RefreshToken = NewToken(),
                        ExpiresAtUtc = DateTime.UtcNow.AddHours(1).ToString("o"),
                        UserId = query["user_id"]
                    };
                }
                else if (query.ContainsKey("oauth_token") && query.ContainsKey("oauth_verifier"))
                {
                    verb = OAuthWebsocketVerbs.ClientNotificationOAuthOneComplete;
                    complete = new OAuthClientNotificationOAuthOneComplete
                    {
                        OAuthClientState = state,
                        OAuthOneAccessToken = NewToken(),
                        OAuthOneAccessTokenSecret = NewToken(),
                        OAuthOneConsumerKey = ConsumerKey,
                        OAuthOneConsumerSecret = ConsumerSecret
                    };
                }
                else
                {
                    return Results.BadRequest("The callback needs code, oauth_token with oauth_verifier, or error.");
                }

                await group.SendAsync(OAuthWebsocketVerbs.ClientNotificationProgress,
                    new OAuthClientNotificationProgress { OAuthClientState = state, Message = "Signing in" });
                await group.SendAsync(verb, complete);
                return Results.Text("Signed in: this window may be closed.");
            });

            return app;
        }

        private static string NewToken() => Convert.ToHexStringLower(RandomNumberGenerator.GetBytes(16));
    }
}
