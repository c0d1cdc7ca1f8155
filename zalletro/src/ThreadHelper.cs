using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace zalletro
{
    /// <summary>
    /// Knows the main (UI) thread by the managed thread id that App gives to Initialize, and runs
    /// work there through Device.BeginInvokeOnMainThread.
    /// </summary>
    public static class ThreadHelper
    {
        private static int _mainThreadId;

        public static void Initialize(int mainThreadId)
        {
            _mainThreadId = mainThreadId;
        }

        public static bool IsOnMainThread => Environment.CurrentManagedThreadId == _mainThreadId;

        /// <summary>
        /// Runs the action at once on the main thread, or queues it there from any other thread.
        /// </summary>
        public static void RunOnMainThread(Action action)
        {
            if (IsOnMainThread)
                action();
            else
                Device.BeginInvokeOnMainThread(action);
        }

        /// <summary>
        /// The task completes when the action has run on the main thread, and carries its
        /// exception if it threw.
        /// </summary>
        public static Task RunOnMainThreadAync(Action action)
        {
            return RunOnMainThreadAync(() =>
            {
                action();
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// The task completes when the function's task has completed on the main thread.
        /// </summary>
        public static Task RunOnMainThreadAync(Func<Task> function)
        {
            if (IsOnMainThread)
                return function();

            var tcs = new TaskCompletionSource<bool>();
            Device.BeginInvokeOnMainThread(async () =>
            {
                try
                {
                    await function();
                    tcs.TrySetResult(true);
                }
                catch (Exception e)
                {
                    tcs.TrySetException(e);
                }
            });
            return tcs.Task;
        }
    }
}
