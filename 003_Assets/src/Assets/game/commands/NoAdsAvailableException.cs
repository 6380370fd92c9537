using System;

namespace Assets.game.commands
{
    /// <summary>
    /// No rewarded ad is ready to be shown.
    /// </summary>
    public class NoAdsAvailableException : Exception
    {
    }
}
