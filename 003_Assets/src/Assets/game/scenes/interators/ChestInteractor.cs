/*
 * Base for chest roulettes. Unlocking requires a ready rewarded ad, shows it, then spins the
 * roulette to produce an AwardDef. Subclasses share the "knife", "character" and "box" keys, which
 * link each per-category item switcher to the builder that turns the chosen key into an award.
 * Categories and items are picked by probability switchers; items inside a category use random
 * switchers that subclasses may replace.
 */
using System;
using System.Collections.Generic;
using Assets.game.logic.ads;
using Assets.game.logic.roulette;
using Assets.game.model.item;
using Assets.game.model.shared.award;
using DraneTro.Async;
using DraneTro.Switchers;
using DraneTro.Switchers.Probability;
using DraneTro.Switchers.Random;
using DraneTro.Unity;

namespace Assets.game.scenes.interators
{
  internal abstract class ChestInteractor : RouletteInteratorBase
  {
    private readonly Ads m_ads = Locator.Resolve<Ads>();

    protected ChestInteractor()
    {
    }

    public bool canUnlock
    {
      get { return m_ads.IsGameRewardedReady; }
    }

    public virtual Future<AwardDef> Unlock( string level )
    {
      // The ad readiness check runs inside the Run body, then the ad is shown and Spin runs only
      // after it completes.
      return Future.Run( () =>
      {
        if ( !canUnlock )
        {
          throw new InvalidOperationException( "Cannot unlock chests now" );
        }

        return Future.Value()
          .Then( () => m_ads.ShowGameRewarded() )
          .Then( () => Spin() );
      } );
    }

    /// <summary>
    /// These keys must match those in CreateAwardBuilders and in the subclass item collections.
    /// </summary>
    protected override Dictionary<string, ISwitcher<string>> CreateSwitchers()
    {
      return new Dictionary<string, ISwitcher<string>>
      {
        { "knife", CreateKnifeSwitcher() },
        { "character", CreateCharacterSwitcher() },
        { "box", CreateBoxSwitcher() },
      };
    }

    protected override Dictionary<string, Func<string, AwardDef>> CreateAwardBuilders()
    {
      return new Dictionary<string, Func<string, AwardDef>>
      {
        { "knife", AwardDef.NewKnifeAward },
        { "character", AwardDef.NewCharacterAward },
        { "box", AwardDef.NewBoxAward },
      };
    }

    protected override ISwitcher<RouletteCategory> CreateRouletteCategorySwitcher()
    {
      return new ProbabilitySwitcher<RouletteCategory>();
    }

    protected override ISwitcher<RouletteItem> CreateRouletteItemSwitcher()
    {
      return new ProbabilitySwitcher<RouletteItem>();
    }

    protected virtual ISwitcher<string> CreateKnifeSwitcher()
    {
      return new RandomSwitcher<string>();
    }

    protected virtual ISwitcher<string> CreateBoxSwitcher()
    {
      return new RandomSwitcher<string>();
    }

    protected virtual ISwitcher<string> CreateCharacterSwitcher()
    {
      return new RandomSwitcher<string>();
    }
  }
}
