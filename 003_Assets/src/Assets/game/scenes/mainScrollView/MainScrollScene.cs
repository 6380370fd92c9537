/*
 * Hosts five child scenes as pages of a scroll-snap view and tracks which one is active, passing
 * focus, pause, resume and drop events on to the children. Load makes sure the menu Unity scene is
 * loaded and reports its progress from a coroutine. It then finds the MenuControl, pushes the
 * account's current character profile to it, and jumps to the start page. Page-change events move
 * focus from the old child to the new one and switch the menu camera. ScreenType values are cast
 * straight to page indexes, so the order of m_scenes must match ScreenType.
 */
using System;
using System.Collections;
using DraneTro.Async;
using DraneTro.Unity;
using Assets.game.logic.account;
using Assets.game.scenes.collection;
using Assets.game.scenes.main;
using Assets.game.scenes.roulette;
using Assets.game.scenes.store;
using Assets.game.views.MainScrollView;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI.Extensions;
using Localization = DraneTro.Localization;

namespace Assets.game.scenes.mainScrollView {

internal class MainScrollScene : SingleViewScene<MainScrollView, IMainScrollModel> {

  private readonly int m_startSceneIndex;
  private readonly ISceneWithView[] m_scenes;
  private ISceneWithView m_activeScene;
  private MenuControl m_menuController;
  private readonly IAccount m_account = Locator.Resolve<IAccount>();

  #region MainScrollScene

  public MainScrollScene(ScreenType screenType = ScreenType.Home) {
    // The enum value is the page index; the default is ScreenType.Home.
    m_startSceneIndex = (int)screenType;
    CreateView(Defines.UI.MainScrollView, CreateMainScollModel());
    // The array index is the page index: activeScreen and GoToScreen cast between it and
    // ScreenType, so reordering these entries changes which ScreenType opens which scene.
    m_scenes = new ISceneWithView[] {
        new StoreScene(),
        new SetsScene(SetMenuControllActualProfile),
        new MainMenuScene(),
        new CollectionScene(SetMenuControllActualProfile),
        new RouletteScene()
    };
    foreach (ISceneWithView child in m_scenes) {
      view.ScrollSnap.AddChild(child.view.gameObject);
    }
    // No Focused event is sent here; OnFocus sends it to whichever scene is active at that time.
    m_activeScene = m_scenes[m_startSceneIndex];
    // The active child is updated before the context hears about the scroll.
    view.ScrollSnap.OnSelectionPageChangedEvent.AddListener(pageIndex => {
      OnSelectionPageChanged(pageIndex);
      context.MainMenuScroll(pageIndex);
    });

    // Runs after every child has been added, so the snap view lays out all five pages.
    view.ScrollSnap.UpdateLayout();
  }

  #endregion

  #region Api

  public ScreenType activeScreen {
    get { return (ScreenType)Array.IndexOf(m_scenes, m_activeScene); }
  }

  /// <summary>
  /// The returned future resolves only when LoadInternal calls completer.Complete after its last
  /// step.
  /// </summary>
  public Future Load(ProgressHandler progress) {
    return Future.Run(() => {
      Completer completer = new Completer();
      Engine.StartCoroutine(LoadInternal(progress, completer));
      return completer.future;
    });
  }

  private IEnumerator LoadInternal(ProgressHandler progress, Completer completer) {
    // Loading is skipped if the menu scene is already active. Otherwise progress is reported once
    // per frame, for example op.progress 0.456 gives "LOADING 46%".
    if (SceneManager.GetActiveScene().name != "Scene-Menu_Lightmap") {
      var op = SceneManager.LoadSceneAsync("Scene-Menu_Lightmap");
      while (!op.isDone) {
        progress(op.progress, $"LOADING {Mathf.RoundToInt(op.progress * 100)}%");
        yield return null;
      }
    }
    // Until this runs m_menuController is null, and SetMenuControllActualProfile returns without
    // doing anything.
    m_menuController = UnityEngine.Object.FindObjectOfType<MenuControl>();
    SetMenuControllActualProfile();
    // The jump to the start page waits until the current frame has finished.
    yield return new WaitForEndOfFrame();
    view.ScrollSnap.GoToScreen(m_startSceneIndex, true);

    completer.Complete();
  }

  public void GoToScreen(ScreenType screenType) {
    // Requests are ignored unless the scene is presented.
    if (sceneState != SceneState.Presented) return;

    int index = (int)screenType;

    // Out-of-range indexes and the page already shown are ignored.
    if (index >= 0 && index < m_scenes.Length && view.ScrollSnap.CurrentPage != index) {
      view.ScrollSnap.GoToScreen(index, false);
    }
  }

  private void OnSelectionPageChanged(int index) {
    if (sceneState != SceneState.Presented) return;

    // Lost is sent to the old child before Focused is sent to the new one. The camera is set again
    // even when the page did not change.
    if (index >= 0 && index < m_scenes.Length) {
      if (m_activeScene != m_scenes[index]) {
        m_activeScene.ApplySceneEvent(SceneEvent.Lost);
        m_activeScene = m_scenes[index];
        m_activeScene.ApplySceneEvent(SceneEvent.Focused);
      }

      if (m_activeScene is CollectionScene) {
        m_menuController.SetMainMenuCameraToFocus();
      }
      else {
        m_menuController.SetMainMenuCameraToPanaram();
      }
    }
  }
  #endregion

  #region Ievents

  /// <summary>
  /// The app quits only when the alert resolves with AlertButton.Negative; any other button does
  /// nothing here.
  /// </summary>
  protected override void OnBack() {
    var title = Localization.Localization.Localize("EXITGAME_POPUP_TITLE");
    var message = Localization.Localization.Localize("EXITGAME_POPUP_DESC");
    var ok = Localization.Localization.Localize("EXITGAME_POPUP_OK");
    var no = Localization.Localization.Localize("EXITGAME_POPUP_NO");

    router.Alert(title, message, true, no, ok).Then(ButtonPressed);
  }

  private void ButtonPressed(AlertButton button) {
    if (button == AlertButton.Negative) {
      UnityEngine.Application.Quit();
    }
  }
  protected override void OnFocus() {
    base.OnFocus();
    m_activeScene.ApplySceneEvent(SceneEvent.Focused);
  }
  protected override void OnFocusLost() {
    base.OnFocusLost();
    m_activeScene.ApplySceneEvent(SceneEvent.Lost);
  }
  /// <summary>
  /// Children resume first, then the menu character is refreshed, since account selections may have
  /// changed while paused.
  /// </summary>
  protected override void OnResume() {
    base.OnResume();
    foreach (var scene in m_scenes) {
      scene.ApplySceneEvent(SceneEvent.Resume);
    }
    SetMenuControllActualProfile();
  }
  /// <summary>
  /// Children are paused and dropped before the base class, the reverse of OnResume's order.
  /// </summary>
  protected override void OnPause() {
    foreach (var scene in m_scenes) {
      scene.ApplySceneEvent(SceneEvent.Pause);
    }
    base.OnPause();
  }
  protected override void OnDrop() {
    foreach (var scene in m_scenes) {
      scene.ApplySceneEvent(SceneEvent.Drop);
    }
    base.OnDrop();
  }

  #endregion

  /// <summary>
  /// Builds the profile from the account's current active character, knife and box values.
  /// </summary>
  private void SetMenuControllActualProfile() {
    if (m_menuController == null) return;

    var characterProfile = new CharacterProfile(m_account.activeCharacter.value, m_account.activeKnife.value, m_account.activeBox.value);
    m_menuController.SetCharacterProfile(characterProfile);
  }

  private IMainScrollModel CreateMainScollModel() {
    return new MainScrollModel();
  }

}

}
