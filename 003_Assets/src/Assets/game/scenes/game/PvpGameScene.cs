using UnityEngine;
using DraneTro.Async;
using DraneTro.Unity;
using System.Collections;

namespace Assets.game.scenes.game {
  /// <summary>
  /// Loads a PvP match in stages: it connects, joins or creates a random room of the bundle's type,
  /// loads the bundle's level scene, and then waits for the game through the base LoadInternal. It
  /// then registers game callbacks, applies the account's character profile, completes loading and
  /// opens the PvP game screen. Opening a door ends the match as a win and opens the result screen
  /// with the collected awards.
  /// </summary>
  internal class PvpGameScene : GameScene {

    readonly PvpGameBundle _bundle;

    public PvpGameScene(PvpGameBundle bundle) {
      _bundle = bundle;
    }

    protected override IEnumerator LoadInternal(ProgressHandler progress, Completer completer) {
      var pvp = PvpManager.instance;
      // Each stage label is reported with progress 0; only LoadLevel reports real percentages.
      progress(0f, "Подключаемся");
      pvp.Connect();
      // Each wait checks once per frame, with no timeout.
      yield return new WaitUntil(() => pvp.isConnected);
      progress(0f, "Поиск игры");
      pvp.JoinOrCreateRandomRoom(_bundle.Type);
      yield return new WaitUntil(() => pvp.inRoom);
      progress(0f, "Загрузка уровня");
      yield return LoadLevel(progress, _bundle.levelDef.scene);
      progress(0f, "Создание окружения");
      yield return base.LoadInternal(progress, completer);
      // The callbacks and the profile need m_game, which the base LoadInternal has just set.
      RegisterGameCallbacks();
      SetCharacterProfile();
      // Loading is completed before the PvP game screen is opened.
      completer.Complete();
      Locator.Resolve<IAppRouter>().OpenPvpGame(_bundle);
    }

    protected override void OnDrop () {
      D.Log("[PvpGameScene]", "DROPPED");
      base.OnDrop();
    }

    protected override void OnGameDoorOpened() {
      base.OnGameDoorOpened();
      Debug.Log("DOOR!");
      // Every field of the struct is assigned before it is passed on. The result always has isWin
      // true, position 1 and rating 50, and the awards come from GetAwards.
      PvpGameResultBundle bundle;
      bundle.awards = GetAwards();
      bundle.isWin = true;
      bundle.position = 1;
      bundle.rating = 50;
      router.OpenPvpGameResult(bundle);
    }
  }
}
