/*
 * Opens a SignalR connection for one sign-in request, asks the hub to start the OAuth process and
 * returns the hub's reply. It then turns the hub's later progress, failure and completion messages
 * into static events. Connect first records the request id in a process-wide dictionary, and each
 * message handler drops messages whose id is not in it. The failure handler, both completion
 * handlers and cancellation of the token source stop the connection. Any close that
 * StopHubConnection did not start triggers a restart after a short random wait.
 */
using Microsoft.AspNetCore.SignalR.Client;
using SolmeZaOAuthCommon;
using System;
using System.Collections.Concurrent;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace SolmeZaOAuthClient
{
    public class SignalRClient
    {
        /// <summary>
        /// Holds request ids added by every Connect call in the process, each with the UTC time it
        /// was added. Because the dictionary is static, a handler on one connection also accepts
        /// ids registered by other Connect calls.
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, DateTime> CurrentOAuthRequests = new ConcurrentDictionary<Guid, DateTime>();

        /// <summary>
        /// The address of the sign-in hub that Connect opens, without its query.
        /// </summary>
        public static string HubUrl { get; set; } = "https://hub.example/hubs/oauth";

        /// <summary>
        /// Raised once for each progress message whose request id is registered. The sender is the
        /// SignalRClient type, since no instance exists.
        /// </summary>
        public static event EventHandler<OAuthClientNotificationProgressEventArgs> OAuthClientNotificationProgressEvent;

        /// <summary>
        /// Raised for a registered failure message, just before that connection is stopped.
        /// </summary>
        public static event EventHandler<OAuthClientNotificationFailedEventArgs> OAuthClientNotificationFailedEvent;

        /// <summary>
        /// Raised for a registered completion message carrying access and refresh tokens, just
        /// before the connection is stopped.
        /// </summary>
        public static event EventHandler<OAuthClientNotificationCompleteEventArgs> OAuthClientNotificationCompleteEvent;

        /// <summary>
        /// Raised for a registered completion message carrying OAuth 1 credentials, just before the
        /// connection is stopped.
        /// </summary>
        public static event EventHandler<OAuthClientNotificationOAuthOneCompleteEventArgs> OAuthClientNotificationOAuthOneCompleteEvent;

        public class OAuthClientNotificationProgressEventArgs : EventArgs
        {
            public Guid RequestId { get; set; }
            public string Message { get; set; }
        }

        public class OAuthClientNotificationFailedEventArgs : EventArgs
        {
            public Guid RequestId { get; set; }
            public string ErrorReason { get; set; }
        }

        public class OAuthClientNotificationCompleteEventArgs : EventArgs
        {
            public Guid RequestId { get; set; }
            public string AccessToken { get; set; }
            public string RefreshToken { get; set; }
            /// <summary>
            /// Kept as the string the hub sent and not parsed here.
            /// </summary>
            public string ExpiresAtUtc { get; set; }
            public string UserId { get; set; }
        }

        public class OAuthClientNotificationOAuthOneCompleteEventArgs : EventArgs
        {
            public Guid RequestId { get; set; }
            public string OAuthOneAccessToken { get; set; }
            public string OAuthOneAccessTokenSecret { get; set; }
            public string OAuthOneConsumerKey { get; set; }
            public string OAuthOneConsumerSecret { get; set; }
        }
       
        //  https://docs.microsoft.com/en-us/aspnet/core/signalr/dotnet-client?view=aspnetcore-5.0&arg1=inlineAlignContainer
        public static async Task<OAuthStartProcessNotification> Connect(OAuthClientRequest request, IWebProxy proxy, CancellationTokenSource cancellationTokenSource)
        {
            // Declared outside the try so the catch blocks and both local functions can reach it.
            // It stays null if building fails, and StopHubConnection checks for that.
            HubConnection hubConnection = null;

            try
            {
                // TryAdd returns false for an id already present. The exception thrown here is
                // caught by the general catch below, so the caller gets the failure reply rather
                // than an exception.
                if (!CurrentOAuthRequests.TryAdd(request.OAuthClientState.RequestId, DateTime.UtcNow))
                {
                    throw new Exception(
                        $"Failed to add requestId {request.OAuthClientState.RequestId} to {nameof(CurrentOAuthRequests)}");
                }

                // The hub receives the formatted request id in the query string, while the
                // dictionary is keyed by the Guid itself.
                hubConnection = new HubConnectionBuilder()
                    .WithUrl($"{HubUrl}?requestId={request.OAuthClientState.FormattedRequestId}",
                        options =>
                        {
                            // The same proxy is set on the connection options, the WebSocket
                            // client and each handler the factory creates.
                            options.Proxy = proxy;
                            options.WebSocketConfiguration = conf =>
                            {
                                conf.Proxy = proxy;
                            };
                            // The factory builds a new handler each time it is called, allowing up
                            // to 10 connections per server.
                            options.HttpMessageHandlerFactory = message => new HttpClientHandler()
                            {
                                MaxConnectionsPerServer = 10,
                                Proxy = proxy
                            };
                        })
                    .Build();

                // Subscribed before StartAsync, so a close at any point after starting leads to a
                // restart unless StopHubConnection has removed this handler.
                hubConnection.Closed += OnHubConnectionClosed;

                hubConnection.On<OAuthClientNotificationProgress>(OAuthWebsocketVerbs.ClientNotificationProgress,
                    (progressNotification) =>
                    {

                        // Drops messages for ids that no Connect call has registered.
                        if (!CurrentOAuthRequests.ContainsKey(progressNotification.OAuthClientState.RequestId))
                        {
                            return;
                        }

                        OAuthClientNotificationProgressEvent?.Invoke(typeof(SignalRClient), new OAuthClientNotificationProgressEventArgs()
                        {
                            Message = progressNotification.Message,
                            RequestId = progressNotification.OAuthClientState.RequestId,
                        });
                    });

                hubConnection.On<OAuthClientNotificationFailed>(OAuthWebsocketVerbs.ClientNotificationFailed,
                    (failedNotification) =>
                    {
                        if (!CurrentOAuthRequests.ContainsKey(failedNotification.OAuthClientState.RequestId))
                        {
                            return;
                        }

                        OAuthClientNotificationFailedEvent?.Invoke(typeof(SignalRClient), new OAuthClientNotificationFailedEventArgs()
                        {
                            ErrorReason = failedNotification.ErrorReason,
                            RequestId = failedNotification.OAuthClientState.RequestId,
                        });

                        // Ends the connection after a failure; the Closed handler is detached
                        // first, so no restart follows.
                        StopHubConnection();

                    });

                hubConnection.On<OAuthClientNotificationComplete>(OAuthWebsocketVerbs.ClientNotificationComplete,
                    (completedNotification) =>
                    {
                        if (!CurrentOAuthRequests.ContainsKey(completedNotification.OAuthClientState.RequestId))
                        {
                            return;
                        }

                        OAuthClientNotificationCompleteEvent?.Invoke(typeof(SignalRClient), new OAuthClientNotificationCompleteEventArgs()
                        {
                            AccessToken = completedNotification.AccessToken,
                            RefreshToken = completedNotification.RefreshToken,
                            ExpiresAtUtc = completedNotification.ExpiresAtUtc,
                            UserId = completedNotification.UserId,
                            RequestId = completedNotification.OAuthClientState.RequestId,
                        });

                        StopHubConnection();

                    });

                hubConnection.On<OAuthClientNotificationOAuthOneComplete>(OAuthWebsocketVerbs.ClientNotificationOAuthOneComplete,
                    (completedNotification) =>
                    {
                        if (!CurrentOAuthRequests.ContainsKey(completedNotification.OAuthClientState.RequestId))
                        {
                            return;
                        }

                        OAuthClientNotificationOAuthOneCompleteEvent?.Invoke(typeof(SignalRClient), new OAuthClientNotificationOAuthOneCompleteEventArgs()
                        {
                            OAuthOneAccessToken = completedNotification.OAuthOneAccessToken,
                            OAuthOneAccessTokenSecret = completedNotification.OAuthOneAccessTokenSecret,
                            OAuthOneConsumerKey = completedNotification.OAuthOneConsumerKey,
                            OAuthOneConsumerSecret = completedNotification.OAuthOneConsumerSecret,
                            RequestId = completedNotification.OAuthClientState.RequestId,
                        });

                        StopHubConnection();

                    });

                // If the token is already cancelled, Register runs StopHubConnection at once.
                cancellationTokenSource.Token.Register(StopHubConnection);

                await hubConnection.StartAsync(cancellationTokenSource.Token);


                // No token is passed, so this waits for the hub's reply to the start request.
                var startOAuthResponse = await hubConnection.InvokeAsync<OAuthStartProcessNotification>(OAuthWebsocketVerbs.StartOAuthProcess, request);


                // A missing reply or an unauthenticated one gives a reply built from the request's
                // own type and state, with no sign-in URI.
                if (startOAuthResponse == null || startOAuthResponse.SolmeZaStoreIsAuthenticated == false)
                {
                    return new OAuthStartProcessNotification()
                    {
                        AuthenticatorType = request.AuthenticatorType,
                        OAuthRequestUri = null,
                        OAuthClientState = request.OAuthClientState,
                        SolmeZaStoreIsAuthenticated = false,
                    };
                }

                // An authenticated reply without a sign-in URI is also treated as failure, because
                // the caller has nothing to open, and its connection is stopped.
                if (String.IsNullOrWhiteSpace(startOAuthResponse.OAuthRequestUri))
                {
                    StopHubConnection();
                    return new OAuthStartProcessNotification()
                    {
                        AuthenticatorType = request.AuthenticatorType,
                        OAuthRequestUri = null,
                        OAuthClientState = request.OAuthClientState,
                        SolmeZaStoreIsAuthenticated = false,
                    };
                }

                // The connection stays open so the handlers above can deliver the outcome after
                // the caller opens the URI.
                return startOAuthResponse;

            }
            catch (TimeoutException)
            {
                // Only TimeoutException reaches the caller, after the connection is stopped.
                StopHubConnection();
                throw;
            }
            catch (Exception)
            {
                // Any other exception, including a duplicate request id or a cancelled start,
                // becomes the failure reply.
                StopHubConnection();

                return new OAuthStartProcessNotification()
                {
                    AuthenticatorType = request.AuthenticatorType,
                    OAuthRequestUri = null,
                    OAuthClientState = request.OAuthClientState,
                    SolmeZaStoreIsAuthenticated = false,
                };
            }

            // Waits a random whole number of seconds before restarting. Next(0, 5) yields 0 to 4,
            // so a draw of 3 waits 3000 ms.
            async Task OnHubConnectionClosed(Exception error)
            {
                try
                {
                    // Reuses the same connection object and token, so a cancellation during the
                    // wait ends the retries.
                    await Task.Delay(new Random().Next(0, 5) * 1000);
                    // On success the handlers registered above keep working, because they belong
                    // to this connection object.
                    await hubConnection.StartAsync(cancellationTokenSource.Token);
                }
                catch (ObjectDisposedException)
                {

                }
                catch (Exception restartError) when (!cancellationTokenSource.IsCancellationRequested)
                {
                    // The restart failed, for example while the network is still down, so the
                    // next attempt follows after another wait.
                    await OnHubConnectionClosed(restartError);
                }
            }

            // Declared async void so it can be handed to Register as an Action and called from the
            // handlers without awaiting. Callers do not wait for the stop to finish.
            async void StopHubConnection()
            {
                try
                {
                    if (hubConnection == null)
                    {
                        return;
                    }
                    // Detached before stopping, so the close this call causes does not trigger a
                    // restart.
                    hubConnection.Closed -= OnHubConnectionClosed;
                    await hubConnection.StopAsync(cancellationTokenSource.Token);
                    // Disposed after stopping; any ObjectDisposedException from stopping or
                    // disposing is ignored by the catch below.
                    await hubConnection.DisposeAsync();

                }
                catch (ObjectDisposedException)
                {

                }
            }

        }
    }
}
