/*
 * Result screen model: bound level number, star count, reward texts, double-take and new-record
 * flags, and the backpack list, plus take, double-take and replay handlers.
 */
using DraneTro.Arch.View;
using DraneTro.Async;

namespace Assets.game.views.gameResult
{
	public interface IGameResult
	{
		IAtom<string> levelNum { get; }
		IAtom<int> stars { get; }
		IAtom<string> starsReward { get; }
		IAtom<string> doubleTakeReward { get; }
		IAtom<bool> canDoubleTake { get; }
		IAtom<bool> newRecord { get; }
		ICollectionViewModel backpack { get; }
		void OnTake();
		void OnDoubleTake();
		void OnReplay();
	}
}
