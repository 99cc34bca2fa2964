/*
 * Calls SignalRClient.Connect against an in-process hub, completes sign-ins with plain HTTP GETs
 * to the returned request URI, and watches the client's static events through SignInEvents. The
 * constructor points the static SignalRClient.HubUrl at the shared fixture and Dispose resets the
 * static SignInHub.StorePaid, so each test starts unpaid and tests that need paid access set it
 * first. Both are process-wide, so any other code setting them at the same time would disturb
 * these tests.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.DependencyInjection;
using OAuthHub;
using SolmeZaOAuthClient;
using SolmeZaOAuthCommon;
using Xunit;

namespace Tests.OAuthClient
{
    public class SignalRClientTests : IClassFixture<HubFixture>, IDisposable
    {
        /// <summary>
        /// One shared HttpClient plays the user's browser, requesting the hub's URI with sign-in
        /// results appended as query parameters.
        /// </summary>
        private static readonly HttpClient Browser = new HttpClient();
        private readonly HubFixture _hub;

        public SignalRClientTests(HubFixture hub)
        {
            _hub = hub;
            // Set for every test because the reconnect test repoints the static URL at its own
            // hub; this restores the fixture's hub for the next test.
            SignalRClient.HubUrl = hub.Url + "/hubs/oauth";
        }

        /// <summary>
        /// xUnit builds a new instance per test and disposes it afterwards, so paid access set by
        /// one test never carries into the next.
        /// </summary>
        public void Dispose() => SignInHub.StorePaid = false;

        /// <summary>
        /// The state's request id and the store request's id are two separate fresh Guids; the paid
        /// test relies on that to show events are keyed by the state's id.
        /// </summary>
        private static OAuthClientRequest NewRequest() => new OAuthClientRequest
        {
            OAuthClientState = new OAuthClientState(Guid.NewGuid()),
            AuthenticatorType = "GoogleAnalytics",
            ClientSolmeZaStoreAuthRequest = new SolmeZaStoreAuthRequest { RequestId = Guid.NewGuid(), ActivationId = Guid.NewGuid() }
        };

        /// <summary>
        /// Passes null for the second argument and a fresh token source that is never cancelled.
        /// </summary>
        private static Task<OAuthStartProcessNotification> Connect(OAuthClientRequest request) =>
            SignalRClient.Connect(request, null, new CancellationTokenSource());

        [Fact]
        public async Task Connect_Unpaid_AnswersNotAuthenticated()
        {
            var request = NewRequest();

            var answer = await Connect(request);

            // With StorePaid left false, the hub answers unauthenticated with no request URI, yet
            // still echoes the authenticator type and the state's request id.
            Assert.False(answer.SolmeZaStoreIsAuthenticated);
            Assert.Null(answer.OAuthRequestUri);
            Assert.Equal("GoogleAnalytics", answer.AuthenticatorType);
            Assert.Equal(request.OAuthClientState.RequestId, answer.OAuthClientState.RequestId);
        }

        [Fact]
        public async Task SignIn_Paid_RaisesProgressThenCompleteForTheStatesRequestId()
        {
            SignInHub.StorePaid = true;
            var request = NewRequest();
            var requestId = request.OAuthClientState.RequestId;
            using var events = new SignInEvents(requestId);

            var answer = await Connect(request);
            // Appending a code and a user id completes the sign-in; the client should then raise a
            // progress event and a complete event.
            await Browser.GetStringAsync(answer.OAuthRequestUri + "&code=4/abc&user_id=user-42");
            // The second recorded event must be the complete one, or the cast inside WaitFor
            // fails.
            var complete = await events.WaitFor<SignalRClient.OAuthClientNotificationCompleteEventArgs>(2);

            Assert.NotEqual(request.ClientSolmeZaStoreAuthRequest.RequestId, requestId);
            Assert.True(answer.SolmeZaStoreIsAuthenticated);
            Assert.Equal(new[] { "progress", "complete" }, events.Names);
            Assert.Equal(requestId, complete.RequestId);
            Assert.Equal("user-42", complete.UserId);
            Assert.False(string.IsNullOrEmpty(complete.AccessToken));
            Assert.False(string.IsNullOrEmpty(complete.RefreshToken));
            // RoundtripKind keeps the kind recorded in the string, so subtracting UtcNow gives the
            // remaining lifetime, which must fall between 55 and 60 minutes.
            var expiresIn = DateTime.Parse(complete.ExpiresAtUtc, null, System.Globalization.DateTimeStyles.RoundtripKind) - DateTime.UtcNow;
            Assert.InRange(expiresIn.TotalMinutes, 55, 60);
        }

        [Fact]
        public async Task SignIn_ReconnectsAfterARestartThatFailedWhileTheHubWasDown()
        {
            SignInHub.StorePaid = true;
            // A private hub rather than the fixture's, so it can be stopped and restarted without
            // disturbing the other tests.
            var hub = await HubServer.StartAsync();
            var url = hub.Urls.First();
            SignalRClient.HubUrl = url + "/hubs/oauth";
            var request = NewRequest();
            using var events = new SignInEvents(request.OAuthClientState.RequestId);
            var answer = await Connect(request);

            // Down longer than the client waits before a restart, so its first restart fails.
            await hub.DisposeAsync();
            await Task.Delay(TimeSpan.FromSeconds(5));
            // Restarted at the same URL, so the client's HubUrl still matches; await using stops
            // it when the test ends.
            await using var back = await HubServer.StartAsync(url);
            // Six seconds after the hub is back give the client time for a later restart to
            // succeed before the browser completes the sign-in.
            await Task.Delay(TimeSpan.FromSeconds(6));
            await Browser.GetStringAsync(answer.OAuthRequestUri + "&code=4/abc&user_id=user-42");

            // A complete event for this request id shows the client rejoined and is receiving
            // notifications again.
            Assert.Equal("user-42", (await events.WaitFor<SignalRClient.OAuthClientNotificationCompleteEventArgs>(2)).UserId);
        }

        [Fact]
        public async Task SignIn_OAuthOneAndError_RaiseTheirEvents()
        {
            SignInHub.StorePaid = true;
            var oauthOne = NewRequest();
            var failing = NewRequest();
            using var oauthOneEvents = new SignInEvents(oauthOne.OAuthClientState.RequestId);
            using var failingEvents = new SignInEvents(failing.OAuthClientState.RequestId);

            // Token and verifier parameters make an OAuth 1 callback, while an error parameter
            // makes a failing one; each request has its own recorder.
            await Browser.GetStringAsync((await Connect(oauthOne)).OAuthRequestUri + "&oauth_token=t&oauth_verifier=v");
            await Browser.GetStringAsync((await Connect(failing)).OAuthRequestUri + "&error=access_denied");
            var done = await oauthOneEvents.WaitFor<SignalRClient.OAuthClientNotificationOAuthOneCompleteEventArgs>(2);
            // The failing request raises a single event, so only the first is awaited.
            var failed = await failingEvents.WaitFor<SignalRClient.OAuthClientNotificationFailedEventArgs>(1);

            Assert.Equal(new[] { "progress", "oauth-one-complete" }, oauthOneEvents.Names);
            Assert.All(new[] { done.OAuthOneAccessToken, done.OAuthOneAccessTokenSecret, done.OAuthOneConsumerKey, done.OAuthOneConsumerSecret },
                value => Assert.False(string.IsNullOrEmpty(value)));
            Assert.Equal("access_denied", failed.ErrorReason);
            // Unlike the successful flows, no progress event precedes the failure.
            Assert.Equal(new[] { "failed" }, failingEvents.Names);
        }

        [Fact]
        public async Task ANotificationForARequestNeverStartedHere_RaisesNoEvent()
        {
            var request = NewRequest();
            var stranger = Guid.NewGuid();
            using var events = new SignInEvents(request.OAuthClientState.RequestId);
            using var strangerEvents = new SignInEvents(stranger);
            await Connect(request);
            // Takes the fixture hub's context to send straight to the group named by the request's
            // formatted id, skipping the sign-in flow.
            var group = _hub.App.Services.GetRequiredService<IHubContext<SignInHub>>().Clients.Group(request.OAuthClientState.FormattedRequestId);

            // Sent to this client's group but carrying a stranger's state; the client itself must
            // drop it, since strangerEvents would record it if it were raised.
            await group.SendAsync(OAuthWebsocketVerbs.ClientNotificationProgress,
                new OAuthClientNotificationProgress { OAuthClientState = new OAuthClientState(stranger), Message = "not yours" });
            await group.SendAsync(OAuthWebsocketVerbs.ClientNotificationProgress,
                new OAuthClientNotificationProgress { OAuthClientState = request.OAuthClientState, Message = "yours" });
            // Waiting for the later send gives the earlier stranger message its chance to arrive
            // before strangerEvents is checked.
            var progress = await events.WaitFor<SignalRClient.OAuthClientNotificationProgressEventArgs>(1);

            Assert.Equal("yours", progress.Message);
            Assert.Empty(strangerEvents.Names);
        }

        [Fact]
        public async Task Connect_WithARequestIdInUse_AnswersNotAuthenticated()
        {
            SignInHub.StorePaid = true;
            var request = NewRequest();

            var first = await Connect(request);
            // Connecting again with the same request, and so the same request id, while the first
            // connection holds it makes the hub refuse.
            var second = await Connect(request);

            Assert.True(first.SolmeZaStoreIsAuthenticated);
            Assert.False(second.SolmeZaStoreIsAuthenticated);
            Assert.Null(second.OAuthRequestUri);
        }
    }
}
