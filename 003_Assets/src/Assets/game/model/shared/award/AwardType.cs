/*
 * Kinds of award; AwardUtils lowercases these names into type keys.
 */
namespace Assets.game.model.shared.award
{
    public enum AwardType
    {
        Knife,
        Character,
        Box,
        Gold,
        Ticket,
        Empty
    }
}
