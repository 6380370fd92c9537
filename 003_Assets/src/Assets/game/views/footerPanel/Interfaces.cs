using DraneTro.Async;

namespace Assets.game.views.footerPanel
{
  /// <summary>
  /// An empty newSets or canSpin text hides its badge.
  /// </summary>
  public interface IFooterPaneModel
  {
    IAtom<string> newSets { get; }
    IAtom<string> canSpin { get; }
    IAtom<bool> newBonus { get; }
    void OnRouletteClick();
    void OnCollectionClick();
    void OnShopClick();
    void OnSetsClick();
    void OnPlayClick();
  }
}
