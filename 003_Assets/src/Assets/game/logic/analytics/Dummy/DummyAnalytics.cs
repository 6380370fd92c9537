/*
 * Implements every Report overload as an empty method, so each BaseAnalytics call still builds its
 * arguments, including the rarity key lookups and AnalyticArg values, and then has no effect.
 */
namespace Assets.game.logic.analytics.Dummy {
    public sealed class DummyAnalytics : BaseAnalytics {
	    protected override void Report(string evt) {}
	    protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2) {}
	    protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3) {}
		protected override void Report(string evt, string p1, string p2) {}
	    protected override void Report(string evt, string p1, int p2) {}
	    protected override void Report(string evt, string p1, string p2, string p3) {}
	    protected override void Report(string evt, string p1, string p2, int p3) {}
	    protected override void Report(string evt, string p1, string p2, AnalyticArg arg1) {}
	    protected override void Report(string evt, string p1, string p2, string p3, string p4) {}
	    protected override void Report(string evt, string p1, string p2, string p3, int p4) {}
	}
}
