/*
 * Tests the reactive atoms: value atoms, Func atoms that compute lazily and cache, reactions that
 * rerun when something they read changes, and mutable load objects whose state and transforms
 * follow each change. Each test builds its atoms locally and checks them through call counters or
 * lists of what a reaction saw.
 */
using System.Collections.Generic;
using DraneTro;
using DraneTro.Async;
using Xunit;

namespace Game.Tests.Framework
{
    public class AtomTests
    {
        [Fact]
        public void FuncIsLazyAndMemoisedUntilASourceChanges()
        {
            var source = Atom.Value(2);
            var pulls = 0;
            // pulls counts runs of the body; creating the Func does not run it, as the next assert
            // checks.
            var doubled = Atom.Func(() => { pulls++; return source.value * 2; });
            Assert.Equal(0, pulls);
            Assert.Equal(4, doubled.value);
            // The second read comes from the cache, so pulls stays at 1.
            Assert.Equal(4, doubled.value);
            Assert.Equal(1, pulls);
            // Writing a source does not recompute at once; the next read does, giving 5 * 2 = 10
            // and pulls 2.
            source.value = 5;
            Assert.Equal(1, pulls);
            Assert.Equal(10, doubled.value);
            Assert.Equal(2, pulls);
        }

        [Fact]
        public void ReactionRerunsOnChangeUntilUnlinked()
        {
            var first = Atom.Value("a");
            var second = Atom.Value(1);
            var both = Atom.Func(() => first.value + second.value);
            var seen = new List<string>();
            // A reaction does nothing until Update runs it once and makes it track what it read.
            var reaction = Atom.Reaction(() => seen.Add(both.value));
            Assert.Empty(seen);
            reaction.Update();
            first.value = "b";
            // Writing the same value again causes no rerun: "a1" from Update, "b1", nothing for
            // the repeat, then "b2".
            first.value = "b";
            second.value = 2;
            Assert.Equal(new[] { "a1", "b1", "b2" }, seen);

            // Unlinked, the reaction ignores changes (count stays 3); Update runs it again and
            // relinks it, giving "b3", and the write of 4 gives "b4".
            reaction.Unlink();
            second.value = 3;
            Assert.Equal(3, seen.Count);
            reaction.Update();
            second.value = 4;
            Assert.Equal(new[] { "a1", "b1", "b2", "b3", "b4" }, seen);
        }

        [Fact]
        public void MutableLoadObjectStatesAndTransformFollowEachOther()
        {
            var load = new MutableLoadObject<string>();
            // The cast to object lets the test see null while nothing is loaded.
            var length = load.Transform(l => (object)l.value.Length);
            var states = new List<LoadObjectState>();
            // Update records the starting Undefined state, and each later change adds one entry.
            Atom.Reaction(() => states.Add(load.state)).Update();

            load.SetLoading();
            Assert.True(load.loading);
            Assert.Null(length.value);
            load.SetValue("four");
            Assert.False(load.loading);
            Assert.Equal(4, length.value);
            load.SetLoading();
            // Loading again keeps the old value, so the flags combine as Value | Loading.
            Assert.True(load.hasValue && load.loading);
            load.SetError("lost");
            // An error drops the value; the transform then has a null value and carries the error
            // text.
            Assert.False(load.hasValue);
            Assert.Null(length.value);
            Assert.Equal("lost", length.error);
            Assert.Equal(new[] { LoadObjectState.Undefined, LoadObjectState.Loading, LoadObjectState.Value,
                LoadObjectState.Value | LoadObjectState.Loading, LoadObjectState.Error }, states);

            var fixedValue = LoadObject<string>.Value("abc").Transform(l => l.value + "!");
            Assert.Equal("abc!", fixedValue.value);
            // A fixed error object's transform has no value.
            Assert.Null(LoadObject<string>.Error("e").Transform(l => l.value + "!").value);
        }
    }
}
