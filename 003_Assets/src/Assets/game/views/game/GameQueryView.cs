/*
 * Tip popup view. Show(idTip) fills the icon, title and message for one tip and then runs the
 * animated show.
 */
using DraneTro.Arch.View;
using DraneTro;
using DraneTro.Async;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DraneTro.Localization;

namespace Assets.game.views.game
{
    public sealed class GameQueryView : UIAnimatedView<object>, IGameQueryView
    {

        public TMP_Text m_titleText;
        public TMP_Text m_messageText;

        public Image icon_tip = null;
        public Sprite[] iconForTips = null;

		public Future Show(int idTip)
		{
			// idTip is 1-based: tip 1 uses iconForTips[0] and the keys GAME_QUERY_TITLE_1 and
			// GAME_QUERY_MESSAGE_1.
			icon_tip.sprite = iconForTips[idTip-1];
			m_titleText.text = Localization.Localize("GAME_QUERY_TITLE_" + idTip);
			m_messageText.text = Localization.Localize("GAME_QUERY_MESSAGE_" + idTip);
			return Show();
		}

    }
}
