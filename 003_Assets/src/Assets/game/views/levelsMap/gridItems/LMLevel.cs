/*
 * Model of one level cell in the levels map: number and time text, an unlocked flag, a star count
 * and a click callback. LMLevel stores the atoms and the Action from its constructor. OnClick
 * calls that Action through TryInvoke.
 */
using System;
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.levelsMap.gridItems {
	public interface ILMLevel : IViewModel, IHasKey {
		IAtom<string> num { get; }

		IAtom<string> time { get; }

		IAtom<bool> unlocked { get; }

		IAtom<int> stars { get; }

		Action onClick { get; }

		void OnClick();
	}

	public class LMLevel : ViewModel, ILMLevel, IHasKey {
		public IAtom<string> num { get; private set; }

		public IAtom<string> time { get; private set; }

		public IAtom<bool> unlocked { get; private set; }

		public IAtom<int> stars { get; private set; }

		public Action onClick { get; private set; }
		
		public LMLevel(Key key, IAtom<string> num, IAtom<string> time, IAtom<bool> unlocked, IAtom<int> stars, Action onClick) : base(key) {
			this.num       = num;
			this.time      = time;
			this.unlocked  = unlocked;
			this.stars     = stars;
			this.onClick   = onClick;
		}

		public void OnClick() {
			onClick.TryInvoke();
		}
	}
}
