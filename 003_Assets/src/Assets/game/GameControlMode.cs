namespace Assets.game
{
    /// <summary>
    /// Stored in PlayerPrefs as its int value and reported to analytics by name.
    /// </summary>
    public enum GameControlMode
    {
        Default,
        Joystick,
        Finger
    }
}
