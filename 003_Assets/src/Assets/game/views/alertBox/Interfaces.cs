/*
 * Contracts between alert scenes and their views: texts arrive as atoms and buttons as models with
 * a click hook, and only the input alert shares a mutable atom, which AlertInputBoxScene reads
 * when the positive button is clicked.
 */
using DraneTro.Async;

namespace Assets.game.views.alertBox
{
	/// <summary>
	/// A null positive or negative button hides it.
	/// </summary>
	public interface IAlertBoxModel
	{
		IAtom<string> title { get; }
		IAtom<string> message { get; }
		IAlertBoxButtonModel positive { get; }
		IAlertBoxButtonModel negative { get; }
		void OnClose();
	}

	public interface IAlertBoxButtonModel
	{
		IAtom<string> text { get; }
		void OnClick();
	}

	public interface IAlertInputBoxModel
	{
		IAtom<string> title { get; }
		IAtom<string> message { get; }
		IAtom<string> subMessage { get; }
		IAlertBoxButtonModel positive { get; }
		IAlertBoxButtonModel negative { get; }
		IMutableAtom<string> input { get; }
	}
}
