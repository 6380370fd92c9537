/*
 * Exercises the drop builders through a drop system asset: builders are wired by setting their
 * fields, looked up by name, and each Build advances counters kept in the caller's context. The
 * Context here keeps those counters in a dictionary and returns a fixed point of each random
 * range, so every outcome is set by the test. A sequence takes the repeat builder's single sword
 * first, then draws from the counted random builder.
 */
using System.Collections.Generic;
using DraneTro.DropSystem;
using DraneTro.DropSystem.Builders;
using UnityEngine;
using Xunit;

namespace Game.Tests.Framework
{
    public class DropSystemTests
    {
        // A caller's own context: counters kept in a dictionary, a scripted random roll.
        private class Context : IDropBuilderContext
        {
            public readonly Dictionary<string, int> ints = new Dictionary<string, int>();
            public float roll;

            /// <summary>
            /// A key never set reads as the default, so a new context starts every counter from its
            /// default.
            /// </summary>
            public int GetInt(string key, int defaultValue)
            {
                int value;
                return ints.TryGetValue(key, out value) ? value : defaultValue;
            }

            public void SetInt(string key, int value) { ints[key] = value; }
            /// <summary>
            /// The roll picks a fixed fraction of the range: with roll 0.9, a range of 0 to 10
            /// gives 9.
            /// </summary>
            public float NextRandom(float min, float max) { return min + (max - min) * roll; }
        }

        // A caller's own leaf drop.
        private class ItemDrop : DropBuilder
        {
            public string item;
            /// <summary>
            /// The leaf always has a drop; Build just returns its item text.
            /// </summary>
            public override bool HasDrop(IDropBuilderContext context) { return true; }
            public override object Build(IDropBuilderContext context) { return item; }
        }

        private static ItemDrop Item(string item)
        {
            var drop = ScriptableObject.CreateInstance<ItemDrop>();
            drop.item = item;
            drop.name = item;
            return drop;
        }

        private static T Named<T>(T builder, string name) where T : DropBuilder
        {
            builder.name = name;
            return builder;
        }

        [Fact]
        public void SystemBuildsDropsThroughSequenceRandomAndRepeatBuilders()
        {
            var repeat = Named(ScriptableObject.CreateInstance<RepeatDropBuilder>(), "repeat");
            repeat.m_drop = Item("sword");
            repeat.m_guid = "repeat";
            // With one drop allowed, the sword comes out once; afterwards HasDrop is false for the
            // same context, as asserted below.
            repeat.m_dropCount = 1;
            var random = Named(ScriptableObject.CreateInstance<CountedRandomDropBuilder>(), "random");
            random.m_drops = new[]
            {
                new CountedRandomDropBuilder.LimitedDrop { drop = Item("gold"), count = 2 },
                new CountedRandomDropBuilder.LimitedDrop { drop = Item("gem"), count = 1 },
            };
            var sequence = Named(ScriptableObject.CreateInstance<SequenceDropBuilder>(), "sequence");
            sequence.m_drops = new[]
            {
                new SequenceDropBuilder.LimitedDrop { drop = repeat, count = 0 },
                new SequenceDropBuilder.LimitedDrop { drop = random, count = 3 },
            };
            var system = ScriptableObject.CreateInstance<DraneTro.DropSystem.DropSystem>();
            // m_drops is not public, so reflection sets the list GetDrop searches; the field name
            // must match the system's.
            typeof(DraneTro.DropSystem.DropSystem).GetField("m_drops", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(system, new DropBuilder[] { sequence, repeat });
            var context = new Context { roll = 0.9f };

            // GetDrop finds a builder by its object name; an unknown name throws
            // ArgumentException, as the last assert shows.
            var drop = system.GetDrop("sequence");
            Assert.Equal("sword", drop.Build(context));
            Assert.False(system.GetDrop("repeat").HasDrop(context));
            // Three random drops: the roll near the top picks the last entry while it has uses left.
            Assert.Equal("gem", drop.Build(context));
            // gem has a count of 1, so after it is spent the same high roll falls to gold, which
            // can be taken twice.
            Assert.Equal("gold", drop.Build(context));
            Assert.Equal("gold", drop.Build(context));
            // Every random entry is spent: the sequence resets its counts and starts again.
            Assert.True(drop.HasDrop(context));
            // The missing name is checked last, after the builders have run.
            Assert.Throws<System.ArgumentException>(() => system.GetDrop("missing"));
        }

        [Fact]
        public void BuildWithoutDropThrows()
        {
            var repeat = Named(ScriptableObject.CreateInstance<RepeatDropBuilder>(), "once");
            repeat.m_drop = Item("sword");
            repeat.m_guid = "once";
            // m_dropCount is left at its default here: the first Build succeeds and the second
            // throws, so callers check HasDrop before Build.
            var context = new Context();
            repeat.Build(context);
            Assert.Throws<NoDropException>(() => repeat.Build(context));
        }
    }
}
