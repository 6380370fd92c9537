/*
 * Immutable model for the main game screen. It holds the chest, gold and joystick submodels plus
 * the jump, settings and backpack callbacks, all fixed at construction. GameView reads the
 * submodels in Render and invokes the callbacks from its buttons.
 */
using DraneTro.Arch.View;
using DraneTro;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using DraneTro.Localization;
using System;
using Assets.game.views.currencies;

namespace Assets.game.views.game
{
    public class GameViewModel : IGameViewModel
    {
        /// <summary>
        /// Argument order differs from property order: the jump callback comes before settings and
        /// backpack.
        /// </summary>
        public GameViewModel( IGameChestViewModel chest, ICurrencyModel gold, IGameJoystickViewModel joystick, Action onJump, Action onSettingsClick, Action onBackpackClick )
        {
            this.chest = chest;
            this.gold = gold;
            this.onSettingsClick = onSettingsClick;
            this.onBackpackClick = onBackpackClick;
            this.onJump = onJump;
            this.joystick = joystick;
        }

        public IGameChestViewModel chest{ get; private set; }
        public ICurrencyModel gold{ get; private set; }
        public IGameJoystickViewModel joystick{ get; private set; }
        public Action onJump{ get; private set; }
        public Action onSettingsClick{ get; private set; }
        public Action onBackpackClick{ get; private set; }
    }
}
