/*
 * Briefly announces the next quest with its localized description and progress text, then routes
 * back by itself after a delay of 2; only the settings button stays in the header.
 */
using Assets.game.logic.account;
using Assets.game.scenes.helpers;
using Assets.game.views.questNext;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;

namespace Assets.game.scenes.questNext
{
    class QuestNextScene : SingleViewScene<QuestNextView, QuestNextViewModel>
    {
        readonly QuestHelper m_questHelper = new QuestHelper();

        public QuestNextScene()
        {
            SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = true });

            // Both texts are function atoms, read from the quest helper each time they are
            // evaluated.
            CreateView(Defines.UI.QuestNext, new QuestNextViewModel
            {
                questDesc = Atom.Func(m_questHelper.GetQuestLocalizedDescription),
                questNumber = Atom.Func(m_questHelper.GetQuestLocalizedProgress)
            });

            Timer.Delayed(2, () => router.RouteBack(this));
        }
    }
}
