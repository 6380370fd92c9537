using System;
using System.Collections;
using System.Collections.Generic;
using DraneTro.Unity;
using UnityEngine;

namespace DraneTro.Async
{
    /// <summary>
    /// The result of work that may end later. Callbacks run synchronously when it completes, or at
    /// once if it already has; an error, or a throw inside a callback, flows down the chain to the
    /// first Catch.
    /// </summary>
    public class Future
    {
        protected bool m_done;
        protected Exception m_error;
        private List<Action> m_listeners;

        public static Future Value()
        {
            var future = new Future();
            future.Resolve();
            return future;
        }

        public static Future<T> Value<T>(T value)
        {
            var future = new Future<T>();
            future.Resolve(value);
            return future;
        }

        public static Future Error(Exception error)
        {
            var future = new Future();
            future.Reject(error);
            return future;
        }

        public static Future<T> Error<T>(Exception error)
        {
            var future = new Future<T>();
            future.Reject(error);
            return future;
        }

        public static Future Sync(Action action)
        {
            return Value().Then(action);
        }

        public static Future<T> Sync<T>(Func<T> action)
        {
            return Value().Then(() => Value(action()));
        }

        public static Future Run(Action action)
        {
            return Value().Then(action);
        }

        public static Future Run(Func<Future> action)
        {
            return Value().Then(action);
        }

        public static Future<T> Run<T>(Func<Future<T>> action)
        {
            return Value().Then(action);
        }

        /// <summary>
        /// Completes when every future has; fails with the first failure.
        /// </summary>
        public static Future All(params Future[] futures)
        {
            var all = new Future();
            var left = futures.Length;
            if (left == 0) all.Resolve();
            foreach (var future in futures)
            {
                future.Listen(() =>
                {
                    if (future.m_error != null) all.Reject(future.m_error);
                    else if (--left == 0) all.Resolve();
                });
            }
            return all;
        }

        /// <summary>
        /// Completes on the frame loop once that much game (scaled) time has passed.
        /// </summary>
        public static Future Delayed(float seconds)
        {
            var future = new Future();
            Engine.StartCoroutine(Wait(seconds, future));
            return future;
        }

        /// <summary>
        /// Runs the action for each item, each one after the previous future completed.
        /// </summary>
        public static Future ForEach<T>(IEnumerable<T> items, Func<T, Future> action)
        {
            IEnumerator<T> it = null;
            Func<Future> next = null;
            next = () => it.MoveNext() ? action(it.Current).Then(next) : Value();
            return Run(() =>
            {
                it = items.GetEnumerator();
                return next();
            });
        }

        /// <summary>
        /// Checks the condition now, then once a frame while it stays true; completes when it is
        /// false.
        /// </summary>
        public static Future DoWhile(Func<bool> condition)
        {
            var future = new Future();
            if (Check(condition, future)) Engine.StartCoroutine(Poll(condition, future));
            return future;
        }

        public static Future Infitite()
        {
            return new Future();
        }

        public Future Then(Action action)
        {
            return Next(new Future(), next =>
            {
                action();
                next.Resolve();
            });
        }

        public Future Then(Func<Future> action)
        {
            return Next(new Future(), next => next.Follow(action()));
        }

        public Future<T> Then<T>(Func<Future<T>> action)
        {
            return Next(new Future<T>(), next => next.Follow(action()));
        }

        public Future Catch(Action<Exception> action)
        {
            return Catch<Exception>(action);
        }

        /// <summary>
        /// Handles only errors of type TEx; other errors pass on.
        /// </summary>
        public Future Catch<TEx>(Action<TEx> action) where TEx : Exception
        {
            return Catch<TEx>(ex =>
            {
                action(ex);
                return Value();
            });
        }

        public Future Catch<TEx>(Func<TEx, Future> action) where TEx : Exception
        {
            return Recover(new Future(), (Future next, TEx ex) => next.Follow(action(ex)));
        }

        /// <summary>
        /// Runs the action whether this future succeeds or fails; the result passes on.
        /// </summary>
        public Future WhenComplete(Action action)
        {
            var next = new Future();
            Listen(() =>
            {
                try { action(); }
                catch (Exception e)
                {
                    next.Reject(e);
                    return;
                }
                next.Settle(this);
            });
            return next;
        }

        internal void Resolve()
        {
            Finish(null);
        }

        internal void Reject(Exception error)
        {
            Finish(error);
        }

        protected void Finish(Exception error)
        {
            // Only the first completion counts.
            if (m_done) return;
            m_done = true;
            m_error = error;
            var listeners = m_listeners;
            m_listeners = null;
            if (listeners != null)
                foreach (var listener in listeners) listener();
        }

        /// <summary>
        /// Completes this future the way the finished source did.
        /// </summary>
        protected virtual void Settle(Future source)
        {
            Finish(source.m_error);
        }

        internal void Follow(Future source)
        {
            source.Listen(() => Settle(source));
        }

        /// <summary>
        /// After a success runs step with the next future; a failure, or a throw inside step, fails
        /// the next future.
        /// </summary>
        protected TNext Next<TNext>(TNext next, Action<TNext> step) where TNext : Future
        {
            Listen(() =>
            {
                if (m_error != null)
                {
                    next.Reject(m_error);
                    return;
                }
                try { step(next); }
                catch (Exception e) { next.Reject(e); }
            });
            return next;
        }

        /// <summary>
        /// After a failure of type TEx runs step with the next future; a success or another error
        /// passes on, a throw inside step fails the next future.
        /// </summary>
        protected TNext Recover<TNext, TEx>(TNext next, Action<TNext, TEx> step) where TNext : Future where TEx : Exception
        {
            Listen(() =>
            {
                var error = m_error as TEx;
                if (error == null)
                {
                    next.Settle(this);
                    return;
                }
                try { step(next, error); }
                catch (Exception e) { next.Reject(e); }
            });
            return next;
        }

        private void Listen(Action listener)
        {
            if (m_done) listener();
            else (m_listeners ?? (m_listeners = new List<Action>())).Add(listener);
        }

        private static IEnumerator Wait(float seconds, Future future)
        {
            yield return new WaitForSeconds(seconds);
            future.Resolve();
        }

        private static IEnumerator Poll(Func<bool> condition, Future future)
        {
            do yield return null;
            while (Check(condition, future));
        }

        // True while the loop goes on.
        private static bool Check(Func<bool> condition, Future future)
        {
            try
            {
                if (condition()) return true;
                future.Resolve();
            }
            catch (Exception e)
            {
                future.Reject(e);
            }
            return false;
        }
    }

    public class Future<T> : Future
    {
        private T m_result;

        /// <summary>
        /// The value passes on to the returned future.
        /// </summary>
        public new Future<T> Then(Action action)
        {
            return Then(value => action());
        }

        // Redeclared so that these forms are chosen over Then(Action) above.
        public new Future Then(Func<Future> action)
        {
            return base.Then(action);
        }

        public new Future<TNext> Then<TNext>(Func<Future<TNext>> action)
        {
            return base.Then(action);
        }

        public Future<T> Then(Action<T> action)
        {
            return Next(new Future<T>(), next =>
            {
                action(m_result);
                next.Resolve(m_result);
            });
        }

        public Future Then(Func<T, Future> action)
        {
            return Next(new Future(), next => next.Follow(action(m_result)));
        }

        public Future<TNext> Then<TNext>(Func<T, Future<TNext>> action)
        {
            return Next(new Future<TNext>(), next => next.Follow(action(m_result)));
        }

        /// <summary>
        /// An error of type TEx is replaced by the value the action returns.
        /// </summary>
        public Future<T> Catch<TEx>(Func<TEx, T> action) where TEx : Exception
        {
            return Recover(new Future<T>(), (Future<T> next, TEx ex) => next.Resolve(action(ex)));
        }

        internal void Resolve(T result)
        {
            if (!m_done) m_result = result;
            Finish(null);
        }

        protected override void Settle(Future source)
        {
            var typed = source as Future<T>;
            if (typed != null && typed.m_error == null) Resolve(typed.m_result);
            else base.Settle(source);
        }
    }
}
