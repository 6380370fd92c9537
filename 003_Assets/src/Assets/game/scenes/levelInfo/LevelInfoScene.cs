/*
 * Builds the level info screen for one level: its number, three star slots, the base gold reward,
 * ad readiness and a play action. Star state comes from the account's saved data for the level,
 * which is read once when the model is created. Play opens the playground with the same level
 * definition and number.
 */
using Assets.game.logic.ads;
using Assets.game.logic.account;
using Assets.game.views.levelInfo;
using DraneTro.Async;
using DraneTro.Localization;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.levelInfo
{
    using System;
    using System.Linq;

    internal class LevelInfoScene : SingleViewScene<LevelInfoView, ILevelInfo>
    {
        private readonly LevelInfoBundle m_bundle;
        private readonly Ads m_ads = Locator.Resolve<Ads>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();

        public LevelInfoScene(LevelInfoBundle bundle)
        {
            m_bundle = bundle;
            SetHeader(new HeaderState { back = true, gold = true, ticket = true, settings = false, footer = false });
            CreateView(Defines.UI.LevelInfo, CreateLevelInfo());
        }

        /// <summary>
        /// A star is lit when saved data exists and its star count reaches num; with 2 stars saved,
        /// stars 1 and 2 are lit and star 3 is not. The label shows the gold award for reaching num
        /// stars.
        /// </summary>
        private ILevelInfoStar CreateStar(int num, LevelData data)
        {
            return new LevelInfoStar(
                Atom.Func(() => num),
                Atom.Func(() => data != null && data.stars >= num),
                Atom.Func(() => "GAMERESULT_REWARD_RIGHT".Localize("gold", m_bundle.levelDef.GetAwardForStars(num)))
                );
        }

        /// <summary>
        /// Adds nothing to the base back handling.
        /// </summary>
        protected override void OnBack()
        {
            base.OnBack();
        }

        private ILevelInfo CreateLevelInfo()
        {
            var data = m_account.GetDataForLevel(m_bundle.levelDef.key);
            
            // Range(1, 3) yields 1, 2, 3 and Reverse turns it into 3, 2, 1, so the star array
            // starts with the three-star slot.
            return new LevelInfo(
                Atom.Func(() => "GAMERESULT_LEVEL_NUM".Localize("level", m_bundle.levelNum)),
                Enumerable.Range(1, 3).Reverse().Select(num => CreateStar(num, data)).ToArray(),
                Atom.Func(() => "GAMERESULT_REWARD".Localize("gold", m_bundle.levelDef.reward)),
                Atom.Func(() => m_ads.IsGameRewardedReady),
                () =>
                {
                    // Ignores play taps once the scene is no longer Presented, so repeated
                    // taps cannot open more than one playground.
                    if (sceneState != DraneTro.Unity.SceneState.Presented)
                    {
                        return;
                    }

                    router.OpenPlayground(new SingleGameBundle(m_bundle.levelDef, m_bundle.levelNum));
                });
        }
    }
}
