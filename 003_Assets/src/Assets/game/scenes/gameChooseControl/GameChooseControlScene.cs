/*
 * Shows a control-mode chooser with the header's back, currency, settings and footer all hidden.
 * Each of the two choices saves its mode to PlayerPrefs under GameScene's key and then runs the
 * constructor's callback.
 */
using Assets.game.scenes.game;
using Assets.game.views.gameChooseControl;
using System;
using UnityEngine;

namespace Assets.game.scenes.gameChooseControl
{
    class GameChooseControlScene : SingleViewScene<GameChooseControlView, IGameChooseControl>
    {
        public GameChooseControlScene(Action callback)
        {
            SetHeader(new HeaderState
            {
                back = false,
                gold = false,
                ticket = false,
                settings = false,
                footer = false,

            });

            CreateView(
                Defines.UI.GameChooseControl,
                CreateGameChooseControl(callback)
            );
        }

        private IGameChooseControl CreateGameChooseControl(Action callback)
        {
            return new GameChooseControl(
                () =>
                {
                    Save(GameControlMode.Joystick);
                    callback();
                },
                () =>
                {
                    Save(GameControlMode.Finger);
                    callback();
                });
        }

        /// <summary>
        /// Stored as the enum's int value. SingleGameScene only checks whether this key exists to
        /// decide whether to show the chooser before play.
        /// </summary>
        private void Save(GameControlMode mode)
        {
            PlayerPrefs.SetInt(GameScene.PREFS_CONTROL_MODE_KEY, (int)mode);
        }
    }
}
