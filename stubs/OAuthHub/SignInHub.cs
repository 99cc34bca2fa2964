// Stand-in for the vendor's sign-in hub, which is not rebuilt here: a plain hub that lets the
// client's code run. Its store check answers unpaid unless a test's own call sets StorePaid.
using System;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.SignalR;
using SolmeZaOAuthCommon;

namespace OAuthHub
{
    public class SignInHub : Hub
    {
        /// <summary>
        /// The store's answer: unpaid. Only a test's own call sets it paid; nothing else does.
        /// </summary>
        public static bool StorePaid { get; set; }

        /// <summary>
        /// Each connection joins the group of the request it was opened for.
        /// </summary>
        public override Task OnConnectedAsync() =>
            Groups.AddToGroupAsync(Context.ConnectionId, Context.GetHttpContext().Request.Query["requestId"]);

        [HubMethodName(OAuthWebsocketVerbs.StartOAuthProcess)]
        public OAuthStartProcessNotification StartOAuthProcess(OAuthClientRequest request)
        {
            var http = Context.GetHttpContext().Request;
            return new OAuthStartProcessNotification
            {
                OAuthClientState = request.OAuthClientState,
                AuthenticatorType = request.AuthenticatorType,
                SolmeZaStoreIsAuthenticated = StorePaid,
                OAuthRequestUri = StorePaid
                    ? $"{http.Scheme}://{http.Host}/callback?state={request.OAuthClientState.FormattedRequestId}"
                    : null
            };
        }
    }
}
