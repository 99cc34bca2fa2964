/*
 * Subscribes four handlers to the client's static notification events in the constructor and
 * removes the same four in Dispose, so an instance that is never disposed keeps recording into
 * later tests. Every handler funnels into Add, which drops events carrying another request id,
 * appends the rest under a lock and releases one semaphore slot. WaitFor loops on that semaphore
 * until enough events have been recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SolmeZaOAuthClient;

namespace Tests.OAuthClient
{
    /// <summary>
    /// Records, in order, the client's static events for one request id, until disposed.
    /// </summary>
    public sealed class SignInEvents : IDisposable
    {
        /// <summary>
        /// Only events carrying this id are recorded; the events are static, so other live
        /// instances, such as a second recorder in the same test, receive the same events and
        /// filter them the same way.
        /// </summary>
        private readonly Guid _requestId;
        /// <summary>
        /// Name and arguments in arrival order, guarded by locking the list itself, because the
        /// event handlers and the test's readers may run on different threads.
        /// </summary>
        private readonly List<(string Name, EventArgs Args)> _seen = new List<(string, EventArgs)>();
        /// <summary>
        /// Starts at zero and gains one count per recorded event, so each WaitAsync consumes one
        /// arrival; leftover counts only make WaitFor recheck sooner.
        /// </summary>
        private readonly SemaphoreSlim _arrived = new SemaphoreSlim(0);

        public SignInEvents(Guid requestId)
        {
            _requestId = requestId;
            SignalRClient.OAuthClientNotificationProgressEvent += OnProgress;
            SignalRClient.OAuthClientNotificationFailedEvent += OnFailed;
            SignalRClient.OAuthClientNotificationCompleteEvent += OnComplete;
            SignalRClient.OAuthClientNotificationOAuthOneCompleteEvent += OnOAuthOneComplete;
        }

        public IEnumerable<string> Names
        {
            // Copies the names under the lock, so callers enumerate a snapshot rather than the
            // live list.
            get { lock (_seen) return _seen.Select(e => e.Name).ToList(); }
        }

        /// <summary>
        /// Waits until the given number of events has arrived, and answers the last.
        /// </summary>
        public async Task<T> WaitFor<T>(int count) where T : EventArgs
        {
            // Rechecks after every wake-up because a release signals any new event, not the
            // count-th one; WaitFor(2) after one event waits once more, then returns the second.
            while (true)
            {
                lock (_seen)
                {
                    // Answers the count-th event, not the newest; the cast throws
                    // InvalidCastException if that event is not a T.
                    if (_seen.Count >= count) return (T)_seen[count - 1].Args;
                }
                // Ten seconds without any new event ends the wait, and the message lists the names
                // seen so far.
                if (!await _arrived.WaitAsync(TimeSpan.FromSeconds(10)))
                    throw new TimeoutException($"{count} events awaited, seen: {string.Join(", ", Names)}");
            }
        }

        private void OnProgress(object sender, SignalRClient.OAuthClientNotificationProgressEventArgs e) => Add("progress", e.RequestId, e);
        private void OnFailed(object sender, SignalRClient.OAuthClientNotificationFailedEventArgs e) => Add("failed", e.RequestId, e);
        private void OnComplete(object sender, SignalRClient.OAuthClientNotificationCompleteEventArgs e) => Add("complete", e.RequestId, e);
        private void OnOAuthOneComplete(object sender, SignalRClient.OAuthClientNotificationOAuthOneCompleteEventArgs e) => Add("oauth-one-complete", e.RequestId, e);

        private void Add(string name, Guid requestId, EventArgs args)
        {
            // Filtering before the lock means foreign events neither enter the list nor release
            // the semaphore.
            if (requestId != _requestId) return;
            lock (_seen) _seen.Add((name, args));
            _arrived.Release();
        }

        public void Dispose()
        {
            // Must mirror the constructor exactly; a handler left attached would keep this
            // instance alive and recording through the static events.
            SignalRClient.OAuthClientNotificationProgressEvent -= OnProgress;
            SignalRClient.OAuthClientNotificationFailedEvent -= OnFailed;
            SignalRClient.OAuthClientNotificationCompleteEvent -= OnComplete;
            SignalRClient.OAuthClientNotificationOAuthOneCompleteEvent -= OnOAuthOneComplete;
        }
    }
}
