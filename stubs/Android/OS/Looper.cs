// Stands in for Mono.Android's Android.OS.Looper: the main thread's message queue. PrepareMainLooper makes the
// calling thread the main thread, with a new queue, and installs there the SynchronizationContext that Xamarin.Android
// gives the main thread: its posts go to the queue, so awaits come back to the main thread. Android runs the queue for
// ever; here whoever is Android (the host example, a test) runs it: RunQueued runs what is queued, WaitForWork waits.
// The app can be started again in this one process (by the host or a test), each start standing for a new process:
// MainLooper is the looper of the start that the calling code comes from (work flows its execution context into its
// threads, tasks and timers), so work left over from an earlier start queues on that start's looper, which nobody runs.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Android.OS
{
    public sealed class Looper : Java.Lang.Object
    {
        readonly Queue<Action> queue = new Queue<Action>();
        readonly Thread thread;

        Looper(Thread thread)
        {
            this.thread = thread;
        }

        static readonly Looper unprepared = new Looper(null);
        static readonly AsyncLocal<Looper> main = new AsyncLocal<Looper>();

        public static Looper MainLooper => main.Value ?? unprepared;

        public bool IsCurrentThread => Thread.CurrentThread == thread;

        public static void PrepareMainLooper()
        {
            main.Value = new Looper(Thread.CurrentThread);
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(main.Value));
        }

        public void Post(Action action)
        {
            lock (queue)
            {
                queue.Enqueue(action);
                Monitor.PulseAll(queue);
            }
        }

        /// <summary>Runs the queued actions, and those queued meanwhile, until none is left; true if any ran. An action's
        /// exception comes out here, and the rest stay queued.</summary>
        public bool RunQueued()
        {
            for (var ran = false; ; ran = true)
            {
                Action next;
                lock (queue)
                {
                    if (queue.Count == 0)
                        return ran;
                    next = queue.Dequeue();
                }
                next();
            }
        }

        /// <summary>Waits until an action is queued or the time is up; true if one is queued.</summary>
        public bool WaitForWork(TimeSpan timeout)
        {
            lock (queue)
                return queue.Count > 0 || Monitor.Wait(queue, timeout);
        }

        sealed class MainThreadContext : SynchronizationContext
        {
            readonly Looper looper;

            public MainThreadContext(Looper looper)
            {
                this.looper = looper;
            }

            public override void Post(SendOrPostCallback d, object state) => looper.Post(() => d(state));
        }
    }
}
