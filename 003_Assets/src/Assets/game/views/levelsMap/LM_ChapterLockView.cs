/*
 * Displays one chapter unlock condition. Render sets a toggle from the model's bool atom and
 * writes the model's string atom into an optional description text. LMChapterLock keeps the two
 * atoms given to its constructor.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;
using UnityEngine.UI;

namespace Assets.game.views.levelsMap {
	public sealed class LM_ChapterLockView : UIView<ILMChapterLock> {
		[NotNull]
		public Toggle m_unlockedToggle;

		public TMP_Text m_descriptionText;
		
		protected override void Render() {
			base.Render();
			m_unlockedToggle.isOn = model.unlocked.value;
			// The description text is optional, and Unity's object truth test skips it when it is
			// unassigned or destroyed. The toggle gets no such check and must be set.
			if (m_descriptionText) {
				m_descriptionText.text = model.description.value;
			}
		}
	}

	public interface ILMChapterLock {
		IAtom<bool> unlocked { get; }

		IAtom<string> description { get; }
	}

	public class LMChapterLock : ILMChapterLock {
		public IAtom<bool> unlocked { get; private set; }

		public IAtom<string> description { get; private set; }

		public LMChapterLock(IAtom<bool> unlocked, IAtom<string> description) {
			this.unlocked    = unlocked;
			this.description = description;
		}
	}
}
