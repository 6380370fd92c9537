/*
 * Shows the PvP mode picker with the account's name and rating and three actions: rename, start a
 * pvp match, or start a race. Each action does nothing unless the scene is presented. Before
 * opening the playground, both match actions load LevelsDb and set whether Player-layer objects
 * collide with each other.
 */
using Assets.game.logic.account;
using Assets.game.logic.levelsRepo;
using Assets.game.scenes.pvpGame;
using Assets.game.views.pvpChooseMode;
using DraneTro.Unity;
using UnityEngine;

namespace Assets.game.scenes.pvpChooseMode {

using static Defines.UI;

internal class PvpChooseModeScene : SingleViewScene<PvpChooseModeView, IPvpChooseMode> {

  private readonly IAccount m_account = Locator.Resolve<IAccount>();
  private readonly LevelsRepo m_levelsRepo = Locator.Resolve<LevelsRepo>();

  public PvpChooseModeScene() {
    SetHeader(new HeaderState {
      back = true,
      footer = false,
      gold = true,
      ticket = true,
      settings = false
    });
    CreateView(PvpChooseMode, CreateChooseMode());
  }

  protected override void OnBack() {
    router.OpenHome();
  }

  private IPvpChooseMode CreateChooseMode() {
    return new Assets.game.views.pvpChooseMode.PvpChooseMode(
        m_account.userName,
        DraneTro.Async.Atom.Func(()=> m_account.rating.value.ToString()),
        ()=> {
          if (sceneState != SceneState.Presented) return;
          string title = "Персонаж";
          string mess = "Укажите имя, которое другие игроки будут видеть во время игры";
          string desc = "Имя всегда можно изменить в настройках";
          string text = m_account.userName.value;
          string yes = "Обновить";
          string no = "Отмена";
          // A null or empty answer leaves the name unchanged.
          router.InputAlert(title, mess, desc, text, yes, no).Then(res => {
            if (!string.IsNullOrEmpty(res)) {
              m_account.SetUserName(res);
            }
          });
        },
        ()=> {
          if (sceneState != SceneState.Presented) return;
          var def = LevelsDb.Load();
          D.Log("[PvpChooseModeScene]", def);
          int playerLayer = LayerMask.NameToLayer("Player");
          // IgnoreLayerCollision is a global physics setting that stays until changed, so each
          // mode sets it explicitly: Player objects collide in pvp and pass through each other in
          // race.
          Physics.IgnoreLayerCollision(playerLayer, playerLayer, false);
          router.OpenPvpPlayground(new PvpGameBundle(def.Pvp, "pvp"));
        },
        ()=> {
          if (sceneState != SceneState.Presented) return;
          var def = LevelsDb.Load();
          int playerLayer = LayerMask.NameToLayer("Player");
          Physics.IgnoreLayerCollision(playerLayer, playerLayer, true);
          router.OpenPvpPlayground(new PvpGameBundle(def.Race, "race"));
        });
  }
}

}
