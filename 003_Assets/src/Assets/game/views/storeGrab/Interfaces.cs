using DraneTro.Async;
using UnityEngine;

namespace Assets.game.views.storeGrab
{
    /// <summary>
    /// A non-null itemIcon shows the item; otherwise the currency amount with the icon named by currencyIcon.
    /// </summary>
    public interface IStoreGrabModel
    {
        IAtom<string> title { get; }
        IAtom<string> currencyAmount { get; }
        IAtom<string> currencyIcon { get; }
        IAtom<Sprite> itemIcon { get; }
        IAtom<SelectType> selectType { get; }
        void OnGrabClick();
        void OnSelectClick();
    }
}
