/*
 * Shows one award from an AwardDef: its localized amount, a currency icon key, a sprite for knife,
 * character or box awards, and a select state. The select state compares the account's active item
 * with the award key. The overlay flag chooses between two view prefab keys. Selecting activates
 * the item on the account and also grabs when the view's grabOnSelect is set. Grab runs at most
 * once per scene; for gold or ticket it first calls context.SimulateCurrency from the view's grab
 * point, then invokes the onGrab callback. A theme audio player starts in the constructor and
 * stops in OnDrop.
 */
using System;
using Assets.game.logic.account;
using Assets.game.logic.itemRepo;
using Assets.game.model.shared.award;
using Assets.game.views;
using Assets.game.views.currencies;
using Assets.game.views.storeGrab;
using DraneTro.Async;
using DraneTro.Audio;
using DraneTro.Localization;
using DraneTro.resources;
using DraneTro.Unity;
using UnityEngine;
using Audio = DraneTro.Audio.Audio;

namespace Assets.game.scenes.storeGrab
{
    internal class StoreGrabScene : SingleViewScene<StoreGrabView, IStoreGrabModel>
    {
        private readonly AwardDef m_def;
        private readonly Action m_onGrab;
        private readonly ResourcesService m_resources = Locator.Resolve<ResourcesService>();
        private readonly ItemRepo m_itemRepo = Locator.Resolve<ItemRepo>();
        private readonly IAccount m_account = Locator.Resolve<IAccount>();
        private readonly AudioPlayer m_theme = Audio.GetPlayer(Defines.Audio.STORE_GRAB); 
        /// <summary>
        /// Set by the first Grab, so the callback cannot run twice even if both onGrab and onSelect
        /// trigger it.
        /// </summary>
        private bool m_grabbed;

        public StoreGrabScene(string title, AwardDef def, Action onGrab, bool overlay)
        {
            m_def = def;
            m_onGrab = onGrab;
            SetHeader(new HeaderState { back = false, gold = false, ticket = false, settings = false, footer = false });
            // overlay true picks the StoreGrab prefab, and false picks QuestGrab.
            var key = overlay ? Defines.UI.StoreGrab : Defines.UI.QuestGrab;
            var titleAtom = Atom.Value(title);
            CreateView(key, new StoreGrabModel( 
                    currencyAmount: Atom.Func(() => 
                          {
                              return "AWARD_AMOUNT".Localize("num",m_def.amount);
                          }), 
                    currencyIcon: Atom.Value(AwardUtils.GetAwardTypeKey(m_def.type)),
                    itemIcon: Atom.Func(() => 
                          {
                              // Only item awards have a sprite; gold, ticket and any other type
                              // give null.
                              switch (m_def.type)
                              {
                                  case AwardType.Knife:
                                  case AwardType.Character:
                                  case AwardType.Box:
                                      return m_resources.LoadSprite(m_itemRepo.GetItem(m_def).icon);
            
                              }
                              return null;
                          }), 
                    title: titleAtom, 
                    selectType: Atom.Func(() => 
                                 {
                                     // Box, character and knife awards are Selected when the
                                     // account's matching active key equals awardKey, otherwise
                                     // CanSelect; every other type is Unselectable.
                                     var selected = false;
                                     switch (m_def.type)
                                     {
                                         case AwardType.Box:
                                             selected = m_account.activeBox.value == m_def.awardKey;
                                             break;
                                         case AwardType.Character:
                                             selected = m_account.activeCharacter.value == m_def.awardKey;
                                             break;
                                         case AwardType.Knife:
                                             selected = m_account.activeKnife.value == m_def.awardKey;
                                             break;
                                         default:
                                             return SelectType.Unselectable;
                                     }
                                     return selected ? SelectType.Selected : SelectType.CanSelect;
                                 }),
                    onGrab: () => { Grab();},
                    onSelect: ()=>{
                                     // Activation happens only for the three item types; other
                                     // types skip straight to the grabOnSelect check.
                                     switch (m_def.type)
                                     {
                                         case AwardType.Knife:
                                             m_account.ActivateKnife(m_def.awardKey);
                                             break;
                                         case AwardType.Character:
                                             m_account.ActivateCharacter(m_def.awardKey);
                                             break;
                                         case AwardType.Box:
                                             m_account.ActivateBox(m_def.awardKey);
                                             break;

                                     }
                                     // view exists by now because CreateView ran before the user
                                     // could select.
                                     if(view.grabOnSelect) Grab();
                    }));
            // The theme starts as soon as the scene is constructed.
            m_theme.Play();
        }

        protected override void OnDrop()
        {
            base.OnDrop();
            // The theme stops when the scene is dropped, after the base cleanup.
            m_theme.Stop();
        }

        private void Grab()
        {
            if (m_grabbed) return;
            m_grabbed = true;
            // Only gold and ticket call SimulateCurrency, with the award amount and
            // view.grabPoint; item awards go straight to the callback.
            switch (m_def.type)
            {
                case AwardType.Gold:
                    context.SimulateCurrency("gold", m_def.amount, view.grabPoint, CurrencyPositionType.Legacy);
                    break;
                case AwardType.Ticket:
                    context.SimulateCurrency("ticket", m_def.amount, view.grabPoint, CurrencyPositionType.Legacy);
                    break;
            }
            // onGrab runs after any currency call has been issued.
            m_onGrab();
        }
    }
}
