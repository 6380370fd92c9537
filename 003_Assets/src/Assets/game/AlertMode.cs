/*
 * The display mode an alert opens with; Default is its only value.
 */
namespace Assets.game
{
    public enum AlertMode
    {
        Default
    }
}
