/*
 * Sends each action through a middleware chain whose innermost step calls every registered
 * callback once per dispatch. Each dispatch bumps a counter. A callback's pendingID is set to that
 * counter as it starts, which lets WaitFor run other callbacks early without any of them running
 * twice. Dispatching is not re-entrant, and the payload is held in a field only for the length of
 * one dispatch.
 */
using System;
using System.Collections.Generic;

namespace DraneTro.Arch.Flux
{
	public class FluxDispatcher : IDispatcher
	{
		private const string PREFIX = "ID_";

		/// <summary>
		/// Per-callback bookkeeping; a pendingID equal to the current dispatch counter means the
		/// callback has already started in this dispatch.
		/// </summary>
		private class CallbackData
		{
			public Action<IAction> callback;
			public uint handleID;
			public uint pendingID;
		}

		private class MiddlewareContext : IMiddlewareContext
		{
			public MiddlewareContext(IDispatcher dispatcher)
			{
				this.dispatcher = dispatcher;
			}

			public IDispatcher dispatcher { get; private set; }
		}

		private readonly Dictionary<string, CallbackData> m_callbacks;
		private readonly Middleware m_dispatch;
		private bool m_isDispatching;
		private ulong m_lastID;
		private IAction m_pendingPayload;
		private uint m_dispatchID;

		public FluxDispatcher(MiddlewareBuilder middleware)
		{
			m_callbacks = new Dictionary<string, CallbackData>();
			m_isDispatching = false;
			m_lastID = 1;
			m_dispatchID = 1;
			var context = new MiddlewareContext(this);
			// DispatchInternal is the innermost step, and Dispatch enters the chain built around
			// it, so middleware can alter, replace or swallow an action before any callback sees
			// it.
			m_dispatch = middleware(context, DispatchInternal);
		}

		public bool isDispatching
		{
			get { return m_isDispatching; }
		}

		public string Register(Action<IAction> callback)
		{
			if (callback == null)
				throw new ArgumentNullException("callback");

			// Tokens are PREFIX plus a counter starting at 1, so the first is "ID_1", then "ID_2".
			string id = PREFIX + (m_lastID++);
			// Stamping pendingID with the current counter makes a callback added mid-dispatch
			// count as already run, so WaitFor skips it until the next dispatch.
			m_callbacks.Add(id, new CallbackData
				{
					callback = callback,
					handleID = m_dispatchID,
					pendingID = m_dispatchID
				});
			return id;
		}

		public void Unregister(string dispatchToken)
		{
			if (dispatchToken == null)
				throw new ArgumentNullException("dispatchToken");
			m_callbacks.Remove(dispatchToken);
		}

		public void WaitFor(params string[] dispatchTokens)
		{
			if (dispatchTokens == null)
				throw new ArgumentNullException("dispatchTokens");

			for (int i = 0; i < dispatchTokens.Length; i++)
			{
				var dispatchToken = dispatchTokens[i];
				CallbackData data;
				bool res = m_callbacks.TryGetValue(dispatchToken, out data);

				if (!res)
					throw new ArgumentException("Unknown dispatch token " + dispatchToken, "dispatchTokens");
				// Skips callbacks that have already started, which also stops A waiting for B
				// waiting for A from recursing.
				if (data.pendingID == m_dispatchID) continue;

				InvokeCallback(data);
			}
		}

		public object Dispatch(IAction payload)
		{
			if (payload == null)
				throw new ArgumentNullException("payload");
			return m_dispatch(payload);
		}

		private object DispatchInternal(IAction payload)
		{
			// A store's callback cannot dispatch: the inner dispatch would end the outer one.
			if (m_isDispatching)
				throw new InvalidOperationException("Cannot dispatch in the middle of a dispatch");
			StartDispatching(payload);
			try
			{
				// A copy, as callbacks may add or remove callbacks; one removed meanwhile is skipped.
				foreach (var pair in new List<KeyValuePair<string, CallbackData>>(m_callbacks))
				{
					var data = pair.Value;
					if (data.pendingID == m_dispatchID || !m_callbacks.ContainsKey(pair.Key)) continue;

					InvokeCallback(data);
				}
				return null;
			}
			finally
			{
				StopDispatching();
			}
		}

		private void InvokeCallback(CallbackData data)
		{
			data.pendingID = m_dispatchID;
			data.callback(m_pendingPayload);
			data.handleID = m_dispatchID;
		}

		private void StartDispatching(IAction payload)
		{
			m_pendingPayload = payload;
			m_isDispatching = true;
			++m_dispatchID;
		}

		private void StopDispatching()
		{
			m_pendingPayload = null;
			m_isDispatching = false;
		}
	}
}
