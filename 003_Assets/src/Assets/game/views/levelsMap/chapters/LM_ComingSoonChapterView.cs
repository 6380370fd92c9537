/*
 * Keyed view for the coming-soon chapter. It adds nothing beyond KeyedUIView.
 */
using DraneTro.Arch.View;
using TMPro;
using UnityEngine;

namespace Assets.game.views.levelsMap.chapters
{
	public sealed class LM_ComingSoonChapterView : KeyedUIView<ILMComingSoonChapter>
	{
	}
}
