namespace Assets.game.model.ads
{
    /// <summary>
    /// One gate: "compare" reads variable, comp, value and afterUse; "interval_minutes" reads
    /// value, countPerInterval and serializeAs; "roulette_gold_fee_percent" reads percent.
    /// </summary>
    public class AdsActionDef
    {
        public string type;
        public string name;
        public string variable;
        public string comp;
        public string afterUse;
        public string serializeAs;
        public int value;
        public int countPerInterval;
        public float percent;
    }
}
