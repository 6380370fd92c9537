/*
 * Displays one grab reward, either a knife sprite or a currency amount with an icon, plus a
 * selection state, all read from atoms on the model at render time. StoreGrabModel holds those
 * atoms and two optional callbacks. The view's grab and select buttons call its OnGrabClick and
 * OnSelectClick, which pass on to the callbacks. grabOnSelect and grabPoint expose the inspector
 * flag and the grab button's position to outside code.
 */
using DraneTro;
using DraneTro.Arch.View;
using DraneTro.Async;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.game.views.storeGrab
{
    public sealed class StoreGrabView : UIAnimatedView<IStoreGrabModel>
    {
        public bool grabOnSelect => m_grabOnSelect;

        /// <summary>
        /// Transform.position is converted to Vector2 here, which drops the z component.
        /// </summary>
        public Vector2 grabPoint => m_grabButton.transform.position;

        public TMP_Text m_title;
        public Button m_grabButton;
        public CanvasGroup m_currencyGroup;
        public UnityEngine.UI.ImageSet m_currencyIcon;
        public TMP_Text m_amountText;
        public CanvasGroup m_knifeGroup;
        public Image m_knifeImage;

        [Header("Select")]
        public GameObject m_selectRoot;
        public GameObject m_selectedRoot;
        public Button m_selectButton;
        public bool m_grabOnSelect;

        protected override void Awake()
        {
            base.Awake();

            m_grabButton.onClick.AddListener(() => model.OnGrabClick());

            // The select button is optional; without it, no select click ever reaches the model.
            if (m_selectButton != null)
            {
                m_selectButton.onClick.AddListener(() => model.OnSelectClick());
            }
        }

        protected override void Render()
        {
            base.Render();

            m_title.text = model.title.value;

            Sprite knifeSprite = model.itemIcon.value;
            // A non-null item sprite picks knife mode; a null sprite picks currency mode, so
            // exactly one of the two groups is shown.
            bool isKnife = knifeSprite != null;
            bool isCurrency = !isKnife;

            // Groups are hidden by alpha and raycast blocking rather than deactivated, so the
            // hidden group stays active but is invisible and cannot receive clicks.
            m_currencyGroup.alpha = isCurrency ? 1f : 0f;
            m_currencyGroup.blocksRaycasts = isCurrency;

            m_knifeGroup.alpha = isKnife ? 1f : 0f;
            m_knifeGroup.blocksRaycasts = isKnife;

            if (isKnife)
            {
                m_knifeImage.sprite = knifeSprite;
            }
            else
            {
                m_amountText.text = model.currencyAmount.value;
                m_currencyIcon.SetImage(model.currencyIcon.value);
            }

            SelectType selectType = model.selectType.value;

            // Any select type other than CanSelect and Selected turns both markers off.
            m_selectRoot.SetActive(selectType == SelectType.CanSelect);
            m_selectedRoot.SetActive(selectType == SelectType.Selected);
        }
    }

    public class StoreGrabModel : IStoreGrabModel
    {
        public StoreGrabModel(IAtom<string> currencyAmount, IAtom<string> currencyIcon, IAtom<Sprite> itemIcon, IAtom<string> title, IAtom<SelectType> selectType, Action onGrab = null, Action onSelect = null)
        {
            this.currencyAmount = currencyAmount;
            this.currencyIcon = currencyIcon;
            this.itemIcon = itemIcon;
            this.title = title;
            this.selectType = selectType;
            this.onGrab = onGrab;
            this.onSelect = onSelect;
        }

        public IAtom<string> currencyAmount { get; private set; }
        public IAtom<string> currencyIcon { get; private set; }
        public IAtom<Sprite> itemIcon { get; private set; }
        public IAtom<string> title { get; private set; }
        public IAtom<SelectType> selectType { get; private set; }
        public Action onGrab { get; private set; }
        public Action onSelect { get; private set; }

        public void OnGrabClick()
        {
            onGrab.TryInvoke();
        }

        public void OnSelectClick()
        {
            onSelect.TryInvoke();
        }
    }
}
