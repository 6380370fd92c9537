/*
 * Sends BaseAnalytics reports to AppMetrica, turning parameters into dictionaries. AnalyticArg
 * overloads build one flat dictionary keyed by argument name. Plain string parameters nest as
 * single-key dictionaries, so Report(evt, a, b, 3) sends {a: {b: 3}}. Typed string and int
 * overloads funnel into private object overloads.
 */
using Assets.game.model.item;
using System.Collections.Generic;

namespace Assets.game.logic.analytics.AppMetrica {
public sealed class AppMetricaAnalytics : BaseAnalytics {
	public AppMetricaAnalytics() {}

	protected override void Report(string evt) {
		global::AppMetrica.Instance.ReportEvent(evt);
	}

	protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2) {
		global::AppMetrica.Instance.ReportEvent(evt, ArgPair2(arg1, arg2));
	}

	protected override void Report(string evt, AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3) {
		global::AppMetrica.Instance.ReportEvent(evt, ArgPair3(arg1, arg2, arg3));
	}

	private void Report(string evt, string p1, object p2) {
		global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, p2));
	}

	protected override void Report(string evt, string p1, string p2) {
		// The cast to object picks the private overload; without it this call would resolve to
		// itself and recurse.
		Report(evt, p1, (object) p2);
	}

	protected override void Report(string evt, string p1, int p2) {
		Report(evt, p1, (object) p2);
	}

	private void Report(string evt, string p1, string p2, object p3) {
		// Nested, not flat: p1 maps to a dictionary that maps p2 to p3.
		global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, p3)));
	}

	protected override void Report(string evt, string p1, string p2, string p3) {
		Report(evt, p1, p2, (object) p3);
	}

	protected override void Report(string evt, string p1, string p2, int p3) {
		Report(evt, p1, p2, (object) p3);
	}

	protected override void Report(string evt, string p1, string p2, AnalyticArg arg1) {
		// Mixed form: p1 holds p2, which holds the argument, as in {p1: {p2: {name: value}}}.
		global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, ArgPair(arg1))));
	}

	private void Report(string evt, string p1, string p2, string p3, object p4) {
		global::AppMetrica.Instance.ReportEvent(evt, Pair(p1, Pair(p2, Pair(p3, p4))));
	}

	protected override void Report(string evt, string p1, string p2, string p3, string p4) {
		Report(evt, p1, p2, p3, (object) p4);
	}

	protected override void Report(string evt, string p1, string p2, string p3, int p4) {
		Report(evt, p1, p2, p3, (object) p4);
	}

	private Dictionary<string, object> Pair(string key, object value) {
		return new Dictionary<string, object>() { { key, value } };
	}

	private Dictionary<string, object> ArgPair(AnalyticArg arg) {
		return new Dictionary<string, object>() { { arg.name, arg.GetValue() } };
	}

	private Dictionary<string, object> ArgPair2(AnalyticArg arg1, AnalyticArg arg2) {
		// Both entries go through Add in the initializer, so two arguments with the same name
		// throw ArgumentException, and an invalid type throws from GetValue.
		return new Dictionary<string, object>() {
			{ arg1.name, arg1.GetValue() },
			{ arg2.name, arg2.GetValue() }
		};
	}

	private Dictionary<string, object> ArgPair3(AnalyticArg arg1, AnalyticArg arg2, AnalyticArg arg3) {
		return new Dictionary<string, object>() {
			{ arg1.name, arg1.GetValue() },
			{ arg2.name, arg2.GetValue() },
			{ arg3.name, arg3.GetValue() }
		};
	}
}
}
