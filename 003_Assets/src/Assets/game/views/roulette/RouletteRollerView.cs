/*
 * Animates a vertical slot-style roller made of a fixed page of pooled item views inside a
 * container that scrolls down. Each time the container passes one item height, it is pushed back
 * up and the view that ends last in the array gets a new item at the top. A roll started by the
 * model runs a state machine in Update: roll past the stop point, ease back, then wait briefly
 * with the lights on. At the end it reports to the model, which supplies filler items and the won
 * item and takes back replaced item models.
 */
using System.Linq;
using Assets.utils;
using DraneTro.Arch.View;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.game.views.roulette
{
	public sealed class RouletteRollerView : UIView<IRouletteRollerModel>
	{
		[SerializeField]
		private SpinEvent m_onSpin = null!;

		public RectTransform m_itemsContainer = null!;
		public RouletteRollerItemView m_itemPrefab = null!;
		public RectTransform m_rollerCenter = null!;
		// The prefab's keys replace these defaults; a prefab without keys still gets curves that reach 1.
		public AnimationCurve m_rollCurve = new AnimationCurve(new Keyframe { time = 0f, value = 0f }, new Keyframe { time = 1f, value = 1f });
		public AnimationCurve m_rollBackCurve = new AnimationCurve(new Keyframe { time = 0f, value = 0f }, new Keyframe { time = 1f, value = 1f });
		[Range(0f, 1f)] public float m_rollStopOffsetMin;
		[Range(0f, 1f)] public float m_rollStopOffsetMax;
		public GameObject m_lights = null!;
		
		private RouletteRollerItemView[] m_itemViews;
		private float m_itemHeight;
		private Vector2 m_containerCenterPosition;
		private int m_itemsCount;
		private RollData m_data;
		private RollState m_rollState;
		
		private int m_itemsPerPage = 6;

		[Header("Roll")]
		public int m_rollScrolledItemCount = 30;
		public float m_rollDuration = 5f;
		public float m_rollBackDuration = 0.2f;
		public float m_rollAfterStopDelay = 0.5f;
		
		public UnityEvent m_onItemAdded = new UnityEvent();
		[SerializeField] private UnityEvent m_onReward = new UnityEvent();

		protected override void DidModelSet()
		{
			base.DidModelSet();

			m_data = default;
			// m_itemsCount counts recycled cells; it starts at half the page, 3 for six views.
			m_itemsCount = m_itemsPerPage / 2;
			m_itemHeight = m_itemPrefab.height;
			// Shifts the container so the roller centre lines up with the container's middle. For
			// example, a centre at y 200 and a container height of 600 give -(200 - 300) = 100.
			m_containerCenterPosition = -(m_rollerCenter.anchoredPosition.y - m_itemsContainer.sizeDelta.y * 0.5f) * Vector2.up;
			m_itemsContainer.anchoredPosition = m_containerCenterPosition;

			CreateItems();

			model.roll += OnRoll;
		}

		protected override void WillModelReset()
		{
			base.WillModelReset();

			m_rollState = RollState.None;
			model.roll -= OnRoll;
			
			DestroyItems();
		}

		private void CreateItems()
		{
			if (m_itemViews == null)
			{
				// The array is allocated only once and is reused after DestroyItems clears it.
				m_itemViews = new RouletteRollerItemView[m_itemsPerPage];
			}
			
			for (var i = 0; i < m_itemsPerPage; i++)
			{
				var itemObject = DraneTro.Pools.GameObjectPool.Instantiate(m_itemPrefab.gameObject, m_itemsContainer, false);
				
				m_itemViews[i] = itemObject.GetComponent<RouletteRollerItemView>();
				m_itemViews[i].position = i * m_itemHeight;
				m_itemViews[i].model = model.GetRandomItem();
			}

			// The prefab is deactivated only after all clones are made, so every clone copies an
			// active object.
			m_itemPrefab.gameObject.SetActive(false);
		}

		private void DestroyItems()
		{
			foreach (var itemView in m_itemViews)
			{
				itemView.model = null;
				var itemObject = itemView.gameObject;
				DraneTro.Pools.GameObjectPool.Recycle(itemObject, true, false, true);
			}
			
			System.Array.Clear(m_itemViews, 0, m_itemViews.Length);
		}

		private void OnRoll()
		{
			var halfItemHeight = m_itemHeight / 2f;
			// Moves the stop point from the cell edge by a random fraction of a cell. With height
			// 100 and a range of 0.2–0.8, it lands between -30 and +30.
			var stopOffset = -halfItemHeight + m_itemHeight * Random.Range(m_rollStopOffsetMin, m_rollStopOffsetMax);
			var distanceWithoutOffset = m_rollScrolledItemCount * m_itemHeight;
			var distanceWithOffset = distanceWithoutOffset + stopOffset;
			
			// Wraps the counter back below m_rollScrolledItemCount so the next roll reaches that
			// value again. With 30 cells, a counter of 33 after a roll becomes 3.
			m_itemsCount = m_itemsCount % m_rollScrolledItemCount;
			
			// A new RollData resets lastPosition to 0. Unscaled time keeps the roll running
			// regardless of the time scale.
			m_data = new RollData
			{
				stopOffset = stopOffset,
				distanceWithOffset = distanceWithOffset,
				distanceWithoutOffset = distanceWithoutOffset,
				startTime = Time.unscaledTime
			};

			m_rollState = RollState.Rolling;
			model.OnRollBegin();
			
			m_onSpin.Invoke(true);
		}

		private void Update()
		{
			if (m_rollState == RollState.None) return;

			switch (m_rollState)
			{
				case RollState.Rolling: UpdateRolling(); break;
				case RollState.Back: UpdateBackRolling(); break;
				case RollState.Delay: UpdateDelay(); break;
			}
		}

		private void UpdateRolling()
		{
			// The curve maps the elapsed fraction to a distance fraction. Only a curve value of at
			// least 1 ends this phase.
			var t = m_rollCurve.Evaluate(Mathf.Clamp01((Time.unscaledTime - m_data.startTime) / m_rollDuration));
			var position = Mathf.Lerp(0f, m_data.distanceWithOffset, t);
			// Only the change since the last frame is applied, so the container keeps the upward
			// jumps that Rotate gave it.
			var offset = position - m_data.lastPosition;
			m_data.lastPosition = position;

			m_itemsContainer.anchoredPosition += offset * Vector2.down;
				
			Rotate();
				
			if (t >= 1f)
			{
				m_rollState = RollState.Back;
				m_data.startTime = Time.unscaledTime;
			}
		}

		private void UpdateBackRolling()
		{
			var t = m_rollBackCurve.Evaluate(Mathf.Clamp01((Time.unscaledTime - m_data.startTime) / m_rollBackDuration));
			// Eases from the overshoot back to the exact whole-cell distance. A positive stop
			// offset makes the step negative, so the container moves up.
			var position = Mathf.Lerp(m_data.distanceWithOffset, m_data.distanceWithoutOffset, t);
			var offset = position - m_data.lastPosition;
			m_data.lastPosition = position;
				
			m_itemsContainer.anchoredPosition += offset * Vector2.down;

			Rotate();
				
			if (t >= 1f)
			{
				m_rollState = RollState.Delay;
				m_data.startTime = Time.unscaledTime;
				// The reward fires once the roller has settled, before the delay starts.
				m_onReward.Invoke();
			}
		}

		private void UpdateDelay()
		{
			var t = Time.unscaledTime - m_data.startTime;

			if (t > m_rollAfterStopDelay)
			{
				m_lights.SetActive(false);
				m_rollState = RollState.None;
				model.OnRollEnd();
				
				m_onSpin.Invoke(false);
			}
			else if (!m_lights.gameObject.activeSelf)
			{
				m_lights.SetActive(true);
			}
		}

		private void Rotate()
		{
			var hasChanged = false;
			
			// A loop rather than a single check handles frames in which the container moves more
			// than one cell height.
			while (m_itemsContainer.anchoredPosition.y <= -m_itemHeight)
			{
				m_itemsContainer.anchoredPosition += Vector2.up * m_itemHeight;
				m_itemViews.ShiftLeft();

				// The cell that brings the counter to m_rollScrolledItemCount gets the won item;
				// every other cell gets a random one.
				var item = ++m_itemsCount == m_rollScrolledItemCount
					? model.GetLastWinnedItem()
					: model.GetRandomItem();

				var itemView = m_itemViews.Last();
				
				// The outgoing item model goes back to the roller model before the view takes the
				// new one.
				model.ReuseModel(itemView.model);
				
				itemView.model = null;
				itemView.model = item;
				itemView.rectTransform.SetAsLastSibling();

				hasChanged = true;
				
				m_onItemAdded.Invoke();
			}

			if (hasChanged)
			{
				// Views are laid out again by array index once per call, matching the container's
				// jump up by whole cells.
				for (var i = 0; i < m_itemViews.Length; i++)
				{
					m_itemViews[i].position = i * m_itemHeight;
				}
			}
		}

		/// <summary>
		/// lastPosition is the distance already applied, so the per-frame deltas add up to each
		/// phase's target.
		/// </summary>
		private struct RollData
		{
			public float startTime;
			public float distanceWithOffset;
			public float distanceWithoutOffset;
			public float stopOffset;
			public float lastPosition;
		}

		private enum RollState
		{
			None,
			Rolling,
			Back,
			Delay
		}

		[System.Serializable]
		private class SpinEvent : UnityEvent<bool>
		{
			
		}
	}
}
