/*
 * Builds the end-of-level result screen from a GameResultBundle and exposes lambda-backed values
 * for level text, stars, rewards and whether doubling is offered. Three actions each call Take
 * before navigating. Take grants rewards in a fixed order: an optional ad with extra gold, then
 * the star reward, then each bundle award, then an optional rate-us prompt. The m_taked flag makes
 * sure only the first action to run grants anything.
 */
using System;
using System.Linq;
using Assets.game.commands;
using Assets.game.logic.account;
using Assets.game.logic.ads;
using Assets.game.logic.analytics;
using Assets.game.logic.rateUs;
using Assets.game.model.shared.award;
using Assets.game.scenes.collection;
using Assets.game.scenes.commands;
using Assets.game.views.collection;
using Assets.game.views.currencies;
using Assets.game.views.gameResult;
using DraneTro.Arch.View;
using DraneTro.Async;
using DraneTro.Localization;
using Assets.game.logic.itemRepo;
using Assets.game.model.item;
using DraneTro.resources;
using DraneTro.Unity;

namespace Assets.game.scenes.gameResult
{
  internal class GameResultScene : SingleViewScene<GameResultView, IGameResult>
  {
    private readonly Ads            m_ads      = Locator.Resolve<Ads>();
    private readonly IAccount       m_account  = Locator.Resolve<IAccount>();
    private readonly RateUs         m_rateUs   = Locator.Resolve<RateUs>();
    private readonly ItemRepo       m_itemRepo = Locator.Resolve<ItemRepo>();
    protected readonly ResourcesService m_resources = DraneTro.Unity.Locator.Resolve<ResourcesService>();
    private readonly IAnalytics     m_analytics = Locator.Resolve<IAnalytics>();
    private readonly GameResultBundle m_bundle;
    /// <summary>
    /// Set by the first Take call and never cleared. Every later Take call returns an errored
    /// future carrying OperationCanceledException.
    /// </summary>
    private          bool             m_taked;

    public GameResultScene( GameResultBundle bundle )
    {
      m_bundle = bundle;
      SetHeader( new HeaderState
      {
        back     = false,
        gold     = true,
        ticket   = true,
        settings = true,
        footer   = false,
      } );
      CreateView( Defines.UI.GameResult, CreateGameResult(), null );

    }

    /// <summary>
    /// Left empty so the back action does nothing here; the header also hides the back button.
    /// </summary>
    protected override void OnBack()
    {
    }

    /// <summary>
    /// Adds the award for each star tier from 1 to 3 that is reached now but was not before. For
    /// example, oldStars 1 and newStars 3 gives GetAwardForStars(2) plus GetAwardForStars(3), and
    /// no new stars gives 0.
    /// </summary>
    private int GetStarsReward()
    {
      int reward = 0;
      for ( int num = 1; num <= 3; num++ )
      {
        if ( m_bundle.newStars >= num )
        {
          if ( m_bundle.oldStars < num )
          {
            reward += m_bundle.levelDef.GetAwardForStars( num );
          }
        }
      }
      return reward;
    }

    /// <summary>
    /// Adds the star reward to the amount of the first Gold award in the bundle, if there is one.
    /// This is the amount granted a second time when the reward is doubled.
    /// </summary>
    private int GetTotalReward()
    {
      int reward = GetStarsReward();
      var goldAward = m_bundle.awards.FirstOrDefault( o => o.type == AwardType.Gold );
      if ( goldAward != null )
      {
        reward += goldAward.amount;
      }

      return reward;
    }

    private static string LocalizeReward( int reward )
    {
      return Localization.Localize( "GAMERESULT_REWARD", "gold", reward );
    }

    private IGameResult CreateGameResult()
    {
      IAtom<string>  level       = Atom.Func( () => Localization.Localize( "GAMERESULT_LEVEL_NUM", "level", m_bundle.levelNum ) );
      IAtom<int>     stars       = Atom.Func( () => m_bundle.newStars );
      IAtom<string>  reward      = Atom.Func( () => LocalizeReward( GetStarsReward() ) );
      IAtom<string>  totalReward = Atom.Func( () => LocalizeReward( GetTotalReward() ) );
      IAtom<bool>    winner      = Atom.Func( () => m_bundle.newStars > m_bundle.oldStars );
      IAtom<bool>    canDouble   = Atom.Func( () => m_ads.IsGameRewardedReady );

      // Ticket and Gold awards become currency entries. Every other type is looked up in ItemRepo
      // and shown as a knife entry with state None, empty texts and a no-op action.
      AtomPull<IHasKey[]> awards = () => m_bundle.awards.Select( award =>
      {
        if ( award.type == AwardType.Ticket || award.type == AwardType.Gold )
        {
          var res = new CollectionCurrencyViewModel( award.type.ToString() );
          res.amount = Atom.Value( award.amount );
          res.type = Atom.Value( award.type == AwardType.Ticket ? "ticket" : "gold" );
          return (IHasKey) res;
        }
        else
        {
          var def    = m_itemRepo.GetItem( award );
          return (IHasKey)new CollectionKnifeViewModel
          (
            def.key,
            Atom.Func( () => KnifeState.None ),
            Atom.Func( () => string.Empty ),
            Atom.Func( () => def.rarity.GetRarityKey() ),
            Atom.Func( () => m_resources.LoadSprite( def.icon ) ),
            Atom.Func( () => string.Empty ),
            () => {}

          );
        }

      } ).ToArray();
      
      return new GameResult( level, stars, reward, totalReward, canDouble, 
        winner, new CollectionViewModel( awards, CollectionItemViewResolver.Instance),

        () => {
          // If rewards were already taken, the OperationCanceledException from Take skips the
          // navigation and the Catch swallows it.
          Future.Value().Then( () => Take( false ) ).Then( () =>
          {
            const int levelNumberOfStarterpack = 7;
            // Opens the starterpack instead of the levels map when the level number is a multiple
            // of 7 and the level had no stars before, e.g. level 14 played from zero stars.
            bool showStarterpack = m_bundle.levelNum % levelNumberOfStarterpack == 0 && m_bundle.oldStars == 0;
            if (showStarterpack == true) return router.OpenStarterpack();
            return router.OpenLevelsMap();
          } ).Catch<OperationCanceledException>( ex =>
          {
            /* do nothing */
          } );
        },
        () => {
          Future.Value().Then( () => Take( true ) ).Then( () =>
          {
            return router.OpenHome();
          } ).Catch<OperationCanceledException>( ex =>
          {
            /* do nothing */
          } );
        },
        () => {
          Future.Value().Then( () => Take( false ) ).Then( () =>
          {
            return router.OpenPlayground( new SingleGameBundle( m_bundle.levelDef, m_bundle.levelNum ) );
          } ).Catch<OperationCanceledException>( ex =>
          {
            /* do nothing */
          } );
        } );
    }

    /// <summary>
    /// Only the action that passes true can trigger the ad; the other two grant the normal rewards
    /// only.
    /// </summary>
    private Future Take( bool doubleReward )
    {
      if ( m_taked )
      {
        return Future.Error( new OperationCanceledException() );
      }

      m_taked = true;

      return Future.Value().Then( () =>
      {
        // Doubling is skipped when it was not requested or no rewarded ad is ready. The normal
        // grants still follow.
        if ( !doubleReward || !m_ads.IsGameRewardedReady )
        {
          return Future.Value();
        }

        // Computed before the ad is shown. For example, 30 star gold plus a 20 gold bundle award
        // grants an extra 50.
        int reward = GetTotalReward();

        return Future.Value()
          .Then( () => m_ads.ShowGameRewarded() )
          .Then( () => new GrantAwardCommand( AwardDef.NewGoldAward( reward ) ).Execute() )
          .Then( () =>
          {
            m_analytics.WatchGameDoubleRewardedAd( m_bundle.levelDef.key );
          } )
          .Then( () =>
          {
            context.SimulateCurrency
            (
              "gold",
                reward,
                view.doubleTakePoint,
                CurrencyPositionType.Legacy
              );
          } )
          .Catch<OperationCanceledException>( ex =>
          {
            // A cancellation from the ad or the extra grant is caught here, so the star reward and
            // bundle awards below still run.
            doubleReward = false;
          } );
      } ).Then( () =>
      {
        int reward = GetStarsReward();
        // No grant command is issued when no new star tier was reached.
        if ( reward == 0 )
        {
          return Future.Value();
        }

        return new GrantAwardCommand( AwardDef.NewGoldAward( reward ) ).Execute();
      } ).Then( () => Future.ForEach( m_bundle.awards, award => new GrantAwardCommand( award ).Execute() ) ).Then( () =>
      {
        if ( !m_rateUs.shouldShowRateUs )
        {
          return Future.Value();
        }

        return new ShowRateUsCommand( router ).Execute();
      } );
    }
  }
}
