/*
 * Adds a time limit to awaiting a task. It races the task against a delay and returns the task's
 * result if the task finishes first, and throws TimeoutException otherwise. Nothing here stops the
 * original task, which keeps running after a timeout.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace zalletro
{
    public static class TaskExtension
    {
        public static async Task<TResult> TimeoutAfter<TResult>(
            this Task<TResult> task, TimeSpan timeout)
        {
            using (var timeoutCancellationTokenSource = new CancellationTokenSource())
            {

                var completedTask = await Task.WhenAny(task,
                                                       Task.Delay(timeout, timeoutCancellationTokenSource.Token));

                if (completedTask == task)
                {
                    // Cancels the pending delay so its timer is released once the task has won the
                    // race.
                    timeoutCancellationTokenSource.Cancel();
                    // Awaiting the finished task returns its result or rethrows its exception.
                    return await task;
                }

                throw new TimeoutException("The operation has timed out.");

            }
        }
    }
}
