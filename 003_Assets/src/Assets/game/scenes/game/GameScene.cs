/*
 * Base class for scenes that host a playable level. Load runs the virtual LoadInternal coroutine
 * on Engine and returns the future of a Completer. The base LoadInternal only waits for the
 * level's GameControl to be ready and stores it in m_game; it never completes the Completer, so a
 * subclass must load the level first and call Complete itself. During play, the registered game
 * callbacks add coins to m_totalGold, while m_totalTicket and m_backpack hold tickets and item
 * awards. GetAwards and the backpack view model turn these into awards. On drop, the callbacks are
 * removed and storage is saved.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using DraneTro.Async;
using DraneTro.Unity;
using DraneTro.Arch.View;
using DraneTro.resources;
using DraneTro.Storage;
using DraneTro.Localization;
using Assets.game.logic.account;
using Assets.game.logic.levelsRepo;
using Assets.game.logic.itemRepo;
using Assets.game.scenes.collection;
using Assets.game.model.shared.award;
using Assets.game.model.item;
using Assets.game.views.joystick;
using Assets.game.views.game;
using Assets.game.views.currencies;
using Assets.game.views.collection;
using Assets.game;


namespace Assets.game.scenes.game {

  internal abstract class GameScene : AppSceneBase {
    /// <summary>
    /// The PlayerPrefs key under which the control mode is kept as an int.
    /// </summary>
    public const string PREFS_CONTROL_MODE_KEY = "game_control_type";

    protected readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
    protected readonly IAccount m_account = Locator.Resolve<IAccount>();
    protected readonly IStorage m_storage = Locator.Resolve<IStorage>();
    protected readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();
    protected readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();

    protected GameControl m_game;
    protected JoystickView m_joystickView;
    protected readonly IMutableAtom<int> m_totalGold;
    protected readonly IMutableAtom<int> m_totalTicket;
    protected readonly IMutableAtom<AwardDef[]> m_backpack;

    public GameScene() {
      m_totalGold = Atom.Value(0);
      m_totalTicket = Atom.Value(0);
      m_backpack = Atom.Value(new AwardDef[0]);
      // All header parts, including the footer, start hidden during a level.
      SetHeader(new HeaderState {
        back = false,
        gold = false,
        ticket = false,
        settings = false,
        footer = false
      });
    }

    protected GameControlMode gameControlMode {
      // If the key has never been stored, PlayerPrefs returns the int of GameControlMode.Default,
      // which is cast back to the enum.
      get { return (GameControlMode)PlayerPrefs.GetInt(PREFS_CONTROL_MODE_KEY, (int)GameControlMode.Default); }
      set {
        PlayerPrefs.SetInt(PREFS_CONTROL_MODE_KEY, (int)value);
        // The setter stores the value first and then pushes it to the character controls, so it
        // needs m_game to be loaded.
        OnControlModeUpdated();
      }
    }

    public Future Load(ProgressHandler progress) {
      return Future.Run(() => {
        // The returned future resolves only when the coroutine, or an override of it, calls
        // completer.Complete.
        Completer completer = new Completer();
        Engine.StartCoroutine(LoadInternal(progress, completer));
        return completer.future;
      });
    }

    protected virtual IEnumerator LoadInternal(ProgressHandler progress, Completer completer) {
      // Searched for only after the level scene has been loaded, so it finds the scene's
      // GameControl.
      var game = UnityEngine.Object.FindObjectOfType<GameControl>();
      // Checked once per frame. m_game is assigned only after ready is true, so code that tests
      // m_game for null never sees a half-initialized game.
      yield return new WaitUntil(() => game.ready);
      this.m_game = game;
    }

    protected virtual IEnumerator LoadLevel(ProgressHandler progress, string scene) {
      var op = SceneManager.LoadSceneAsync(scene);
      while (!op.isDone) {
        // Example: an operation progress of 0.456 is reported as "LOADING 46%".
        progress(op.progress, String.Format("LOADING {0}%", Mathf.RoundToInt(op.progress * 100)));
        yield return null;
      }
    }

    protected override void OnDrop() {
      base.OnDrop();
      // m_game stays null if the scene is dropped before loading finishes; in that case there are
      // no callbacks to remove, but storage is still saved.
      if (m_game != null) {
        UnregisterGameCallbacks();
      }
      m_storage.Save();
    }

    /// <summary>
    /// Must be paired with UnregisterGameCallbacks, which removes exactly the same handlers,
    /// including the one on Character.
    /// </summary>
    protected virtual void RegisterGameCallbacks() {
      m_game.coinsAdded += OnGameCoinsAdded;
      m_game.doorOpened += OnGameDoorOpened;
      m_game.chestOpened += OnGameChestOpened;
      m_game.chestClosed += OnGameChestClosed;
      m_game.queryOpened += OnGameQueryOpened;
      m_game.queryClosed += OnGameQueryClosed;
      m_game.characterDead += OnCharacterDead;
      m_game.Character.groundedChanged += OnCharacterGroundedChanged;
    }

    protected virtual void UnregisterGameCallbacks() {
      m_game.coinsAdded -= OnGameCoinsAdded;
      m_game.doorOpened -= OnGameDoorOpened;
      m_game.chestOpened -= OnGameChestOpened;
      m_game.chestClosed -= OnGameChestClosed;
      m_game.queryOpened -= OnGameQueryOpened;
      m_game.queryClosed -= OnGameQueryClosed;
      m_game.characterDead -= OnCharacterDead;
      m_game.Character.groundedChanged -= OnCharacterGroundedChanged;
    }

    protected virtual void OnControlModeUpdated() {
      m_game.CharacterControls.UpdateControlMode(gameControlMode);
    }

    protected virtual IGameJoystickViewModel CreateJoystick() {
      return new GameJoystickViewModel(position => m_game.CharacterControls.SetPositionJoystick(position));
    }

    /// <summary>
    /// Gold and tickets become currency entries with the label "GOLD" or "TICKET". Knives,
    /// characters and boxes are looked up in ItemRepo and become display-only knife entries with
    /// state None, empty texts and a no-op action. Any other type throws ArgumentException.
    /// </summary>
    protected virtual IHasKey CreateItem(AwardDef award) {
      switch (award.type) {
        case AwardType.Gold:
        case AwardType.Ticket:
          return new CollectionCurrencyViewModel(award.type == AwardType.Gold ? "GOLD" : "TICKET"){
            amount = Atom.Value(award.amount),
            type = Atom.Value(award.type == AwardType.Gold ? "gold" : "ticket")
          };
        case AwardType.Knife:
        case AwardType.Character:
        case AwardType.Box:
          var def = m_itemRepo.GetItem(award);
          return new CollectionKnifeViewModel(
            def.key,
            Atom.Func(() => KnifeState.None),
            Atom.Func(() => string.Empty),
            Atom.Func(() => ItemUtils.GetRarityKey(def.rarity)),
            Atom.Func(() => m_resources.LoadSprite(def.icon)),
            Atom.Func(() => string.Empty),
            () => { }
          );
        default:
          throw new ArgumentException("Unknown award type " + award.type);
      }
    }

    protected virtual ICollectionViewModel CreateBackpack() {
      // The items delegate reads the atoms each time it runs. Example: gold 30, tickets 0 and one
      // knife in the backpack give two entries, gold 30 and then the knife; zero totals are left
      // out.
      return this.Cached("Backpack", () => {
        return new CollectionViewModel(
          () => {
            var awards = Enumerable.Empty<IHasKey>();
            if (m_totalGold.value > 0) awards = awards.Union(new[] { CreateItem(AwardDef.NewGoldAward(m_totalGold.value)) });
            if (m_totalTicket.value > 0) awards = awards.Union(new[] { CreateItem(AwardDef.NewTicketAward(m_totalTicket.value)) });
            awards = awards.Union(m_backpack.value.Select((AwardDef award) => CreateItem(award)));
            return awards.ToArray();
          },
          CollectionItemViewResolver.Instance
        );
      });
    }

    protected virtual void SetCharacterProfile() {
      m_game.SetCharacterProfile(new CharacterProfile(
        character: m_account.activeCharacter.value,
        knife: m_account.activeKnife.value,
        crate: m_account.activeBox.value
      ));
    }

    /// <summary>
    /// Uses the same order as the backpack view: gold, then tickets, then the backpack awards, with
    /// zero totals omitted.
    /// </summary>
    protected AwardDef[] GetAwards() {
      var awards = Enumerable.Empty<AwardDef>();
      if (m_totalGold.value > 0) awards = awards.Union(new[] { AwardDef.NewGoldAward(m_totalGold.value) });
      if (m_totalTicket.value > 0) awards = awards.Union(new[] { AwardDef.NewTicketAward(m_totalTicket.value) });
      awards = awards.Union(m_backpack.value);
      return awards.ToArray();
    }

    protected virtual void OnGameDoorOpened() { }

    protected virtual void OnGameCoinsAdded(int coins, Vector3 screenPoint) {
      // The base class only adds the coins to the run total; overrides can use screenPoint.
      m_totalGold.value += coins;
    }

    protected virtual void OnCharacterGroundedChanged(bool grounded) { }

    protected virtual void OnGameChestOpened(int id, Chest.Kind type) { }

    protected virtual void OnGameChestClosed(int id, Chest.Kind chestType) { }

    protected virtual void OnGameQueryOpened(int id) { }

    protected virtual void OnGameQueryClosed(int id) { }

    protected virtual void OnCharacterDead() { }

  }

}
