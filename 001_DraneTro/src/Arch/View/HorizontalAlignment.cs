/*
 * Names the three horizontal placements a view can take.
 */
namespace DraneTro.Arch.View
{
    public enum HorizontalAlignment
    {
        Left,
        Center,
        Right,
    }
}
