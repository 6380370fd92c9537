/*
 * Tests futures: a completer settles its future, Then callbacks chain in order, an error skips
 * Thens until a Catch that matches its type, All joins several futures, ForEach runs asynchronous
 * steps one after another, and Delayed waits on engine frames. The class derives from EngineTest
 * because Delayed only advances when Frames.Step runs.
 */
using System;
using System.Collections.Generic;
using DraneTro.Async;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class FutureTests : EngineTest
    {
        [Fact]
        public void ThenRunsInOrderOnceTheCompleterCompletes()
        {
            var log = new List<string>();
            var completer = new Completer<int>();
            // The chain mixes a callback taking the value, one returning a future that is waited
            // on, and one taking nothing; none runs before Complete, so "before" is logged first.
            var done = completer.future
                .Then(v => log.Add("value " + v))
                .Then(v => Future.Sync(() => log.Add("next " + v)))
                .Then(() => log.Add("last"));
            log.Add("before");
            completer.Complete(7);
            Assert.Equal(new[] { "before", "value 7", "next 7", "last" }, log);

            // An already completed future runs a new callback at once.
            done.Then(() => log.Add("late"));
            // The late callback's entry is the fifth, logged as soon as Then is called.
            Assert.Equal("late", log[4]);
        }

        [Fact]
        public void ErrorSkipsThensAndReachesTheMatchingCatch()
        {
            var log = new List<string>();
            // The InvalidOperationException skips "skipped" and the ArgumentException Catch; the
            // general Catch handles it, and the chain continues as a success, so "recovered" runs.
            Future.Run(() => Future.Value())
                .Then(() => { throw new InvalidOperationException("broken"); })
                .Then(() => log.Add("skipped"))
                .Catch<ArgumentException>(e => log.Add("wrong type"))
                .Catch((Exception e) => log.Add("caught " + e.Message))
                .Then(() => log.Add("recovered"));
            Assert.Equal(new[] { "caught broken", "recovered" }, log);

            var failed = false;
            // Run turns a synchronous throw into a failed future instead of letting it escape.
            Future.Run(() => { throw new Exception("run"); }).Catch(e => failed = true);
            Assert.True(failed);
        }

        [Fact]
        public void AllWaitsForEveryFutureAndFailsWithAny()
        {
            var first = new Completer();
            var second = new Completer();
            var all = false;
            Future.All(first.future, second.future).Then(() => all = true);
            first.Complete();
            Assert.False(all);
            second.Complete();
            Assert.True(all);

            Exception error = null;
            var third = new Completer();
            // All fails as soon as any of its futures fails, though third never completes.
            Future.All(third.future, Future.Error(new Exception("one failed"))).Catch(e => error = e);
            Assert.Equal("one failed", error.Message);
        }

        [Fact]
        public void ForEachRunsOneAfterAnotherAndDelayedWaitsForFrames()
        {
            var started = new List<int>();
            var completers = new List<Completer>();
            var done = false;
            Future.ForEach(new[] { 1, 2 }, i =>
            {
                started.Add(i);
                var c = new Completer();
                completers.Add(c);
                return c.future;
            }).Then(() => done = true);
            // Only the first step has started; the second waits for the first future.
            Assert.Equal(new[] { 1 }, started);
            completers[0].Complete();
            Assert.Equal(new[] { 1, 2 }, started);
            completers[1].Complete();
            Assert.True(done);

            var delayed = false;
            // Not done after 0.3 s, done once the steps add up to 0.61 s.
            Future.Delayed(0.5f).Then(() => delayed = true);
            Frames.Step(0.3f);
            Assert.False(delayed);
            Frames.Step(0.3f);
            Frames.Step(0.01f);
            Assert.True(delayed);
        }
    }
}
