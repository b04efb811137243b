using System;
using System.Diagnostics;
using System.Threading;

namespace PelviMex.Utilities
{
    /// <summary>
    /// One poll: gives the value polled for, and true when it is there.
    /// </summary>
    public delegate bool PollFunction<T>(out T value);

    /// <summary>
    /// How to poll: the poll, the first wait, the longest wait, and the time after which polling
    /// gives up (all in milliseconds).
    /// </summary>
    public class ExponentialBackoffConfig<T>
    {
        public ExponentialBackoffConfig(PollFunction<T> poll, int initialDelayMilliseconds, int maximumDelayMilliseconds, int timeoutMilliseconds)
        {
            Poll = poll;
            InitialDelayMilliseconds = initialDelayMilliseconds;
            MaximumDelayMilliseconds = maximumDelayMilliseconds;
            TimeoutMilliseconds = timeoutMilliseconds;
        }

        public PollFunction<T> Poll { get; private set; }
        public int InitialDelayMilliseconds { get; private set; }
        public int MaximumDelayMilliseconds { get; private set; }
        public int TimeoutMilliseconds { get; private set; }
    }

    public static class ExponentialBackoffHelper<T>
    {
        /// <summary>
        /// Polls until the poll succeeds, doubling the wait between polls up to the longest wait;
        /// gives the value of the last poll (the one that succeeded, or the last before the time ran
        /// out).
        /// </summary>
        public static T PerformPollingBackoff(ExponentialBackoffConfig<T> config)
        {
            var clock = Stopwatch.StartNew();
            int delay = Math.Max(1, config.InitialDelayMilliseconds);
            T value;
            while (!config.Poll(out value) && clock.ElapsedMilliseconds < config.TimeoutMilliseconds)
            {
                Thread.Sleep(delay);
                delay = Math.Min(delay * 2, Math.Max(delay, config.MaximumDelayMilliseconds));
            }
            return value;
        }
    }
}
