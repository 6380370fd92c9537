namespace Assets.game.model.shared.award
{
    public static class AwardUtils
    {
        /// <summary>
        /// "knife", "character", "box", "gold", "ticket" (and "empty"), as the views name them.
        /// </summary>
        public static string GetAwardTypeKey(AwardType type)
        {
            return type.ToString().ToLowerInvariant();
        }
    }
}
