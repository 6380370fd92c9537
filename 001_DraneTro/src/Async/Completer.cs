/*
 * Hands out future to listeners while the holder finishes it, since Future's own Resolve and
 * Reject are internal.
 */
using System;

namespace DraneTro.Async
{
    /// <summary>
    /// Completes its future from outside; only the first completion counts.
    /// </summary>
    public class Completer
    {
        private readonly Future m_future = new Future();

        public Future future { get { return m_future; } }

        public void Complete()
        {
            m_future.Resolve();
        }

        /// <summary>
        /// Then steps chained after the future are skipped until a Catch takes the error.
        /// </summary>
        public void CompleteException(Exception error)
        {
            m_future.Reject(error);
        }
    }

    public class Completer<T>
    {
        private readonly Future<T> m_future = new Future<T>();

        public Future<T> future { get { return m_future; } }

        /// <summary>
        /// Listeners run synchronously inside this call, and a value given after completion is
        /// dropped.
        /// </summary>
        public void Complete(T value)
        {
            m_future.Resolve(value);
        }

        public void CompleteException(Exception error)
        {
            m_future.Reject(error);
        }
    }
}
