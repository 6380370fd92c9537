/*
 * Briefly shows the title of the completed quest, with only the settings button in the header,
 * then routes back by itself after a delay of 2 set through Timer.Delayed.
 */
using Assets.game.scenes.helpers;
using Assets.game.views.questCompleted;
using DraneTro.Async;
using UnityEngine;

namespace Assets.game.scenes.questCompleted
{
    class QuestCompletedScene : SingleViewScene<QuestCompletedView, QuestCompletedViewModel>
    {
        readonly QuestHelper m_questHelper = new QuestHelper();

        public QuestCompletedScene()
        {
            SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = true });

            CreateView(Defines.UI.QuestCompleted, new QuestCompletedViewModel{
                questTitle = Atom.Func(m_questHelper.GetQuestLocalizedTitle)
            });

            Timer.Delayed(2, () => router.RouteBack(this));
        }
    }
}
