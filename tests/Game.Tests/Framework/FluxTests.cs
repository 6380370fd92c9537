/*
 * Tests the flux dispatcher: an action passes a chain of middlewares (exception handling,
 * validation, thunks, sagas) before reaching the registered stores, a store can wait on another
 * store's dispatch token to fix the order of reducers, and sagas see state after the stores have
 * reduced. Dispatch returns what the chain yields: null for a plain action, a thunk's return
 * value, a rejection error, or the exception handler's result. Registrations changed during a
 * dispatch take effect from the next one.
 */
using System;
using System.Collections.Generic;
using DraneTro.Arch.Flux;
using Xunit;

namespace Game.Tests.Framework
{
    public class FluxTests
    {
        private class Add : IAction { public int amount; }
        private class Boom : IAction {}

        private class AddTwice : IThunkAction
        {
            /// <summary>
            /// Both Adds go through the whole chain again, and the returned text becomes the outer
            /// Dispatch's result.
            /// </summary>
            public object Invoke(IDispatcher dispatcher)
            {
                dispatcher.Dispatch(new Add { amount = 1 });
                dispatcher.Dispatch(new Add { amount = 1 });
                return "thunk done";
            }
        }

        private class NoNegative : IFluxValidator
        {
            public Exception Validate(IAction action)
            {
                var add = action as Add;
                // An exception rejects the action and null lets it pass; only negative Adds are
                // rejected.
                return add != null && add.amount < 0 ? new ArgumentException("negative") : null;
            }
        }

        private class CounterStore : FluxStore
        {
            private readonly List<string> m_log;
            private readonly string m_name;
            public CounterStore waitFor;
            public int total;

            public CounterStore(IDispatcher dispatcher, string name, List<string> log) : base(dispatcher)
            {
                m_name = name;
                m_log = log;
            }

            protected override void Reduce(IAction action)
            {
                // Boom throws from a store, so the exception middleware gets something to handle.
                if (action is Boom) throw new InvalidOperationException("boom");
                // WaitFor makes the awaited store reduce this action first; that ordering is why
                // "second" is logged before "first".
                if (waitFor != null) dispatcher.WaitFor(waitFor.dispatchToken);
                var add = action as Add;
                if (add == null) return;
                total += add.amount;
                m_log.Add(m_name);
            }
        }

        private class TotalSaga : FluxSaga
        {
            public readonly List<int> seen = new List<int>();

            public TotalSaga(IDispatcher dispatcher, CounterStore store) : base(dispatcher)
            {
                // Each Add records first.total after the stores have reduced, so the first
                // dispatch of 2 records 2.
                TakeEvery<Add>(a => seen.Add(store.total));
            }
        }

        [Fact]
        public void DispatchRunsMiddlewaresThenStoresInWaitForOrderThenSagas()
        {
            var rejected = new List<Exception>();
            var validator = new ValidatorMiddleware((a, e) => rejected.Add(e));
            validator.Add(new NoNegative());
            var sagas = new SagaMiddleware();
            // The exception handler comes first in the list and still turns a store's exception
            // into the returned text, as the Boom dispatch shows.
            var dispatcher = new FluxDispatcher(MiddlewareUtil.Combine(
                new ExceptionHandleMiddleware(e => "handled " + e.Message), validator, new ThunkMiddleware(), sagas));

            var log = new List<string>();
            var first = new CounterStore(dispatcher, "first", log);
            var second = new CounterStore(dispatcher, "second", log);
            first.waitFor = second;
            var saga = new TotalSaga(dispatcher, first);
            sagas.Run(saga);

            Assert.Null(dispatcher.Dispatch(new Add { amount = 2 }));
            // first waits for second, so second reduces first.
            Assert.Equal(new[] { "second", "first" }, log);
            Assert.Equal(new[] { 2 }, saga.seen);

            Assert.Equal("thunk done", dispatcher.Dispatch(new AddTwice()));
            Assert.Equal(4, first.total);
            // Two Adds of 1 bring the total from 2 to 3 to 4, and the saga records each step.
            Assert.Equal(new[] { 2, 3, 4 }, saga.seen);

            var error = dispatcher.Dispatch(new Add { amount = -5 });
            Assert.IsType<ArgumentException>(error);
            Assert.Same(error, Assert.Single(rejected));
            // The rejected Add reaches no store: second stays at 4, and the same error is both
            // returned and passed to the callback.
            Assert.Equal(4, second.total);

            Assert.Equal("handled boom", dispatcher.Dispatch(new Boom()));
            // After a store throws, the dispatcher is no longer marked as dispatching, so it can
            // take further actions.
            Assert.False(dispatcher.isDispatching);
        }

        [Fact]
        public void AStoreMadeOrDroppedDuringADispatchJoinsOrLeavesFromTheNext()
        {
            var dispatcher = new FluxDispatcher(MiddlewareUtil.Combine());
            var log = new List<string>();
            CounterStore late = null;
            string dropped = null;
            // This first registered callback creates a store and unregisters the other callback
            // while a dispatch is running; the null check creates only one store.
            dispatcher.Register(a =>
            {
                if (late == null) late = new CounterStore(dispatcher, "late", log);
                dispatcher.Unregister(dropped);
            });
            dropped = dispatcher.Register(a => log.Add("dropped"));
            Assert.Null(dispatcher.Dispatch(new Add { amount = 1 }));
            // Nothing is logged: the store created during the dispatch does not reduce that
            // action, and the callback unregistered during it does not log.
            Assert.Empty(log);
            dispatcher.Dispatch(new Add { amount = 1 });
            // Only the late store logs: it reduces from the next dispatch on, and the unregistered
            // callback stays gone.
            Assert.Equal(new[] { "late" }, log);
        }
    }
}
