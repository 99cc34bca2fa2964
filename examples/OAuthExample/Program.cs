/*
 * A console sign-in client. It points SignalRClient at the hub URL given as the first argument and
 * prints each kind of notification. It then sends a request carrying fresh ids, awaits Connect,
 * and prints either the sign-in address or that the store declined. Running it without an argument
 * throws when args[0] is read.
 */
using System;
using System.Threading;
using SolmeZaOAuthClient;
using SolmeZaOAuthCommon;

// The caller's part: point the client at the hub given, follow the sign-in's notifications and
// start a sign-in.
SignalRClient.HubUrl = args[0];
// Handlers are attached before Connect, because an event raised before a handler is attached
// reaches no handler.
SignalRClient.OAuthClientNotificationProgressEvent += (s, e) => Console.WriteLine($"progress {e.RequestId}: {e.Message}");
SignalRClient.OAuthClientNotificationFailedEvent += (s, e) => Console.WriteLine($"failed {e.RequestId}: {e.ErrorReason}");
SignalRClient.OAuthClientNotificationCompleteEvent += (s, e) => Console.WriteLine($"signed in {e.RequestId} as {e.UserId}, expires {e.ExpiresAtUtc}");
SignalRClient.OAuthClientNotificationOAuthOneCompleteEvent += (s, e) => Console.WriteLine($"signed in {e.RequestId} with OAuth 1");

// The state id, the activation id and the request id are separate new GUIDs.
var request = new OAuthClientRequest
{
    OAuthClientState = new OAuthClientState(Guid.NewGuid()),
    AuthenticatorType = "GoogleAnalytics",
    ClientSolmeZaStoreAuthRequest = new SolmeZaStoreAuthRequest
    {
        ActivationId = Guid.NewGuid(),
        RequestId = Guid.NewGuid(),
        MachineName = Environment.MachineName,
        UserAgent = "OAuthExample"
    }
};

var answer = await SignalRClient.Connect(request, null, new CancellationTokenSource());
// The sign-in address is printed only when the store authenticated the request; otherwise only the
// state's request id and the authenticator are printed.
Console.WriteLine(answer.SolmeZaStoreIsAuthenticated
    ? $"open {answer.OAuthRequestUri} to sign in with {answer.AuthenticatorType}"
    : $"the store did not authenticate request {answer.OAuthClientState.RequestId} ({answer.AuthenticatorType})");
