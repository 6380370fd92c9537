/*
 * Result screen model. It holds atoms for level number, star count, reward texts, double-take
 * availability and new-record state, plus the backpack collection and the take, double-take and
 * replay callbacks, all set at construction. GameResultView renders the atoms, and its buttons
 * call OnTake, OnDoubleTake and OnReplay, which forward to the stored callbacks.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using System;
using UnityEngine;

namespace Assets.game.views.gameResult
{
	public class GameResult : IGameResult
	{
		/// <summary>
		/// Parameters map one-to-one onto the properties in the same order.
		/// </summary>
		public GameResult (
			IAtom<string> levelNum,
			IAtom<int> stars,
			IAtom<string> starsReward,
			IAtom<string> doubleTakeReward,
			IAtom<bool> canDoubleTake,
			IAtom<bool> newRecord,
			ICollectionViewModel backpack,
			Action onTake,
			Action onDoubleTake,
			Action onReplay
			)
		{
			this.levelNum = levelNum;
			this.stars = stars;
			this.starsReward = starsReward;
			this.doubleTakeReward = doubleTakeReward;
			this.canDoubleTake = canDoubleTake;
			this.newRecord = newRecord;
			this.backpack = backpack;
			this.onTake = onTake;
			this.onDoubleTake = onDoubleTake;
			this.onReplay = onReplay;
		}

		public IAtom<string> levelNum { get; private set; }
		public IAtom<int> stars { get; private set; }
		public IAtom<string> starsReward { get; private set; }
		public IAtom<string> doubleTakeReward { get; private set; }
		public IAtom<bool> canDoubleTake { get; private set; }
		public IAtom<bool> newRecord { get; private set; }
		public IAtom<bool> showStarterPack { get; private set; }
		public ICollectionViewModel backpack { get; private set; }
		public Action onTake { get; private set; }
		public Action onDoubleTake { get; private set; }
		public Action onReplay { get; private set; }
		
		public void OnDoubleTake()
		{
			onDoubleTake.TryInvoke();
		}

		public void OnTake()
		{
			onTake.TryInvoke();
		}

		public void OnReplay()
		{
			onReplay.TryInvoke();
		}
	}
}
