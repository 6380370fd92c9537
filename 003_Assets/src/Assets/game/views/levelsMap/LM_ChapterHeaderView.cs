/*
 * Shows a chapter's number and name. On each render the view copies the current values of the two
 * string atoms from its ILMChapterHeader model into two text fields. LMChapterHeader simply keeps
 * the atoms passed to its constructor.
 */
using DraneTro.Arch.View;
using DraneTro.Async;
using TMPro;

namespace Assets.game.views.levelsMap {
	public sealed class LM_ChapterHeaderView : UIView<ILMChapterHeader> {
		public TMP_Text m_numText;

		public TMP_Text m_nameText;

		protected override void Render() {
			base.Render();
			m_numText.text = model.num.value;
			m_nameText.text = model.name.value;
		}
	}

	public interface ILMChapterHeader {
		IAtom<string> num { get; }

		IAtom<string> name { get; }
	}

	public class LMChapterHeader : ILMChapterHeader {
		public IAtom<string> num { get; private set; }

		public IAtom<string> name { get; private set; }

		public LMChapterHeader(IAtom<string> num, IAtom<string> name) {
			this.num  = num;
			this.name = name;
		}
	}
}
