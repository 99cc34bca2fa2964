using System.Threading;
using System.Threading.Tasks;

namespace ValraRia.Client
{
    public static class TaskHelper
    {
        /// <summary>
        /// Implementation to support the cancellation token of the HttpClient.
        /// The HttpContent.* methods do not provide a cancellation token.
        /// </summary>
        /// <typeparam name="T">Task result type.</typeparam>
        /// <param name="task">The task to continue with the cancellationToken.</param>
        /// <param name="cancellationToken">
        /// The token to monitor for cancellation requests.
        /// </param>
        /// <returns>A System.Threading.Tasks.Task with the result of the passed task.</returns>
        public static Task<T> WithCancellation<T>(this Task<T> task, CancellationToken cancellationToken)
        {
            // A finished task is returned as it is, so its result or fault is seen even when the
            // token is already cancelled.
            if (task.IsCompleted)
                return task;

            // Cancelling the token cancels only this continuation; the underlying read keeps
            // running. GetResult rethrows the original exception rather than an
            // AggregateException.
            return task.ContinueWith(
                completedTask => completedTask.GetAwaiter().GetResult(),
                cancellationToken,
                TaskContinuationOptions.ExecuteSynchronously,
                TaskScheduler.Default);
        }
    }
}
