using System;

namespace Assets.game.views.currencies
{
  public interface ICurrenciesModel
  {
    ICurrencyModel gold { get; }
    ICurrencyModel ticket { get; }
    bool badInternet { get; }
    bool backVisible { get; }
    bool settingsVisibility { get; }
    void OnBackClick();
    void OnSettingsClick();
  }

  public interface ICurrencyModel
  {
    bool visible { get; }
    int amount { get; }
    Action onParticleDestroyed { get; }
    Action onParticlesStop { get; }
    void OnAddClick();
  }

  /// <summary>
  /// Legacy positions are world coordinates; ScreenPoint positions are converted on the counter's rect.
  /// </summary>
  public enum CurrencyPositionType
  {
    Legacy,
    ScreenPoint
  }
}
