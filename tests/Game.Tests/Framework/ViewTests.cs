/*
 * Tests the view layer inside the engine: views come from prefabs under Resources, bind to view
 * models, and render again when an atom read in Render changes, while grid and scroll-list views
 * pool tile views per model and lay them out. Animated views and sequence drivers run tweens that
 * advance with Frames.Step, and their show and hide futures complete when the tweens end. Some
 * private serialized fields are set through reflection, so the field names must match the
 * framework's.
 */
using System.Linq;
using DraneTro.Arch.View;
using DraneTro.Arch.View.AnimationDrivers;
using DraneTro.Arch.View.Grids;
using DraneTro.Arch.View.Lists;
using DraneTro.Async;
using DraneTro.Tweens;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests.Framework
{
    /// <summary>
    /// The path names the prefab under Resources that a collection view creates for this model.
    /// </summary>
    [AttachView("test/Tile")]
    public class Tile : ViewModel
    {
        public readonly IMutableAtom<string> label;
        public int attached;

        public Tile(string key, string label) : base(key)
        {
            this.label = Atom.Value(label);
        }

        /// <summary>
        /// attached counts attachments minus detachments: 1 while bound, 0 after the view moves to
        /// another model.
        /// </summary>
        public override void DidViewAttached() { attached++; }
        public override void DidViewDetached() { attached--; }
    }

    public class TileView : KeyedUIView<Tile>
    {
        [SerializeField] private TMP_Text m_label = null;
        public int renders;

        public string text { get { return m_label.text; } }

        /// <summary>
        /// Render reads the label atom, so a change to it makes the view render again; renders
        /// counts the runs.
        /// </summary>
        protected override void Render()
        {
            renders++;
            m_label.text = model.label.value;
        }
    }

    public class ViewTests : EngineTest
    {
        private static T Create<T>(string prefab) where T : Component
        {
            // Creating steps one frame before returning.
            var view = Object.Instantiate(Resources.Load<GameObject>(prefab)).GetComponent<T>();
            Frames.Step(0.02f);
            return view;
        }

        private static TileView[] Children(Component parent, bool includeInactive = false)
        {
            // Only direct children with a TileView, and only active ones unless includeInactive
            // also asks for pooled hidden views.
            return Enumerable.Range(0, parent.transform.childCount).Select(i => parent.transform.GetChild(i).GetComponent<TileView>())
                .Where(v => v != null && (includeInactive || v.gameObject.activeSelf)).ToArray();
        }

        private static Tile[] Tiles(int count)
        {
            // Keys run "t0", "t1" and so on, with labels "tile 0", "tile 1" and so on.
            return Enumerable.Range(0, count).Select(i => new Tile("t" + i, "tile " + i)).ToArray();
        }

        [Fact]
        public void BoundViewRendersAgainWhenAnAtomItReadChangesUntilReset()
        {
            var view = Create<TileView>("test/Tile");
            var tile = new Tile("a", "first");
            view.model = tile;
            Assert.Equal("first", view.text);
            Assert.Equal(1, tile.attached);

            tile.label.value = "second";
            Assert.Equal("second", view.text);
            // A new model with the same key replaces the old one: the view shows its text and the
            // old tile is detached.
            view.model = new Tile("a", "other");
            Assert.Equal("other", view.text);
            Assert.Equal(0, tile.attached);

            var renders = view.renders;
            // The bound model is read through the interface the view implements.
            var last = (Tile)((IView<IHasKey>)view).model;
            view.model = null;
            Assert.False(view.hasModel);
            Assert.Equal(0, last.attached);
            last.label.value = "ignored";
            // After model is set to null, a change to the old tile's atom causes no render.
            Assert.Equal(renders, view.renders);
        }

        [Fact]
        public void GridWrapsPooledItemsInsideItsPadding()
        {
            var grid = Create<GridView>("test/Grid");
            // Width 340 minus padding 10 + 10 leaves 320, exactly three 100 wide tiles with two
            // gaps of 10, so rows hold three.
            grid.rectTransform.sizeDelta = new Vector2(340, 0);
            grid.m_offset = new RectOffset(10, 10, 5, 5);
            grid.m_space = new Vector2(10, 10);
            var items = Atom.Value(Tiles(5));
            grid.model = new CollectionViewModel(() => items.value);

            var views = Children(grid);
            Assert.Equal(5, views.Length);
            Assert.Equal("tile 3", views[3].text);
            // 100x100 tiles, three to a row, centred pivots: the first starts at the left padding.
            Assert.Equal(new Vector2(60, -55), views[0].rectTransform.anchoredPosition);
            // Third tile: 10 + 2 * 110 + 50 = 280; the second row sits 110 lower, at -(5 + 110 +
            // 50) = -165.
            Assert.Equal(new Vector2(280, -55), views[2].rectTransform.anchoredPosition);
            Assert.Equal(new Vector2(60, -165), views[3].rectTransform.anchoredPosition);
            // Two rows: 5 + 100 + 10 + 100 + 5 = 220.
            Assert.Equal(220, grid.rectTransform.sizeDelta.y);

            items.value = items.value.Take(2).ToArray();
            Assert.Equal(2, Children(grid).Length);
            // One row: 5 + 100 + 5 = 110; the other views are hidden, not destroyed.
            Assert.Equal(110, grid.rectTransform.sizeDelta.y);
            items.value = Tiles(4);
            var reused = Children(grid, true);
            Assert.Equal(5, reused.Length);
            // Four items reuse the five pooled views: no new view is made and one stays hidden.
            Assert.Equal(4, reused.Count(v => v.gameObject.activeSelf));
        }

        [Fact]
        public void ScrollListShowsOnlyTheRowsInItsViewport()
        {
            var list = Create<ScrollListView>("test/List");
            // A 300 tall viewport with no padding over ten 100 tall rows gives content 1000 tall.
            list.rectTransform.sizeDelta = new Vector2(100, 300);
            list.m_offset = new RectOffset();
            var items = Atom.Value(Tiles(10));
            list.model = new CollectionViewModel(() => items.value);

            var content = list.scroll.content;
            Assert.Equal(1000, content.sizeDelta.y);
            var visible = Children(content);
            // Only rows 0 to 2 lie within the first 300 units.
            Assert.Equal(new[] { "tile 0", "tile 1", "tile 2" }, visible.Select(v => v.text));

            // Moved up 250, the viewport spans 250 to 550, which meets rows 2 through 5; pooled
            // children come in no set order, so texts are sorted.
            content.anchoredPosition = new Vector2(0, 250);
            list.scroll.verticalNormalizedPosition = 0.5f;
            visible = Children(content);
            Assert.Equal(new[] { "tile 2", "tile 3", "tile 4", "tile 5" }, visible.Select(v => v.text).OrderBy(t => t));
            var third = visible.Single(v => v.text == "tile 3");
            // Row 3 starts 300 down; its centre is at -(300 + 50) = -350.
            Assert.Equal(new Vector2(0, -350), third.rectTransform.anchoredPosition);
        }

        [Fact]
        public void AnimatedShowAndHideCompleteTheirFuturesWhenTheTweensEnd()
        {
            var view = Create<AnimatedTileView>("test/AnimatedTile");
            view.model = new Tile("a", "shown");
            var group = view.GetComponent<CanvasGroup>();
            var fade = Resources.Load<TweenAsset>("test/Fade");
            // The animation fields are private serialized ones on the base class, so they are set
            // through reflection.
            view.SetAnimations(fade, fade);

            view.gameObject.SetActive(false);
            var shown = false;
            view.Show().Then(() => shown = true);
            Frames.Step(0.1f);
            Assert.True(view.gameObject.activeSelf);
            Assert.False(shown);
            // Show activates the object at once; at 0.1 s the fade is midway and the future still
            // pending, and after 0.31 s it has completed.
            Assert.InRange(group.alpha, 0.01f, 0.99f);
            Frames.Step(0.2f);
            Frames.Step(0.01f);
            Assert.True(shown);

            var hidden = false;
            view.Hide().Then(() => hidden = true);
            Frames.Step(0.1f);
            Assert.True(view.gameObject.activeSelf);
            Frames.Step(0.3f);
            Assert.True(hidden);
            // Hide keeps the object active while fading and deactivates it once the fade has
            // ended.
            Assert.False(view.gameObject.activeSelf);
        }

        [Fact]
        public void SequenceDriverStaggersEachItemOfAFirstRenderByItsIndex()
        {
            // The settings go on the loaded prefab asset, so each tile the grid instantiates from
            // it carries them.
            var template = Resources.Load<GameObject>("test/StaggeredTile").GetComponent<SequenceAnimationDriver>();
            template.m_firstRenderAnimation = Resources.Load<TweenAsset>("test/Fade");
            template.m_firstRenderInterval = 0.1f;
            var grid = Create<GridView>("test/Grid");
            grid.rectTransform.sizeDelta = new Vector2(1000, 0);
            // Models set inside this scope count as a first render, which the driver staggers.
            using (ViewContext.FirstRenderScope())
                grid.model = new CollectionViewModel(() => new IHasKey[] { new Tile("a", "a"), new Tile("b", "b"), new Tile("c", "c") },
                    new StaggeredTileResolver());

            var items = Children(grid, true);
            Frames.Step(0.05f);
            // With a 0.1 s interval, item i starts at 0.1 * i, so at 0.05 s only the first is
            // active.
            Assert.Equal(new[] { true, false, false }, items.Select(v => v.gameObject.activeSelf));
            // The second, hidden before its turn, stays hidden; the third still comes in on its own turn.
            items[1].Hide();
            Frames.Step(0.1f);
            Assert.Equal(new[] { true, false, false }, items.Select(v => v.gameObject.activeSelf));
            Frames.Step(0.1f);
            // At 0.25 s the third is active while the hidden second stays off.
            Assert.Equal(new[] { true, false, true }, items.Select(v => v.gameObject.activeSelf));
        }
    }

    public class StaggeredTileResolver : IViewResolver
    {
        /// <summary>
        /// Every model resolves to the staggered prefab, overriding the path attached to Tile.
        /// </summary>
        public string Resolve(IHasKey model) { return "test/StaggeredTile"; }
    }

    public class AnimatedTileView : UIAnimatedView<Tile>
    {
        public void SetAnimations(TweenAsset show, TweenAsset hide)
        {
            // The fields are declared on the generic base, so they are looked up on
            // UIAnimatedView<Tile>, not on this type.
            var fields = typeof(UIAnimatedView<Tile>);
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            fields.GetField("m_showAnimation", flags).SetValue(this, show);
            fields.GetField("m_hideAnimation", flags).SetValue(this, hide);
        }
    }
}
