namespace Assets.game.model.shared.award
{
    /// <summary>
    /// An award: an amount of gold or tickets, or one knife, character or box by key.
    /// Config form: {"type": "gold", "amount": 100} or {"type": "knife", "awardKey": "knife_music"}.
    /// </summary>
    public class AwardDef
    {
        public AwardType type;
        public string awardKey;
        public int amount;

        public static AwardDef NewGoldAward(int amount) { return new AwardDef { type = AwardType.Gold, amount = amount }; }
        public static AwardDef NewTicketAward(int amount) { return new AwardDef { type = AwardType.Ticket, amount = amount }; }
        public static AwardDef NewKnifeAward(string key) { return new AwardDef { type = AwardType.Knife, awardKey = key }; }
        public static AwardDef NewCharacterAward(string key) { return new AwardDef { type = AwardType.Character, awardKey = key }; }
        public static AwardDef NewBoxAward(string key) { return new AwardDef { type = AwardType.Box, awardKey = key }; }

        /// <summary>
        /// "gold:100", "knife:knife_music": equal awards give equal strings.
        /// </summary>
        public override string ToString()
        {
            return AwardUtils.GetAwardTypeKey(type) + ":" + (awardKey ?? amount.ToString());
        }

        public override bool Equals(object obj)
        {
            return obj is AwardDef && obj.ToString() == ToString();
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }
    }
}
