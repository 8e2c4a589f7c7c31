/*
 * Adds itself to an owner GameObject and, in each Update frame, compares the wall clock with the
 * deadline that StartTimer sets.
 */
using System;
using UnityEngine;

namespace Ixdalor.Core.Base.Util
{
	// calls onTimeout once, the given seconds after StartTimer, unless its GameObject is destroyed first
	public class UnityTimer : MonoBehaviour
	{
		private Action onTimeout;
		private int seconds;
		private DateTime? deadline;

		private UnityTimer()
		{
		}

		public static UnityTimer GetInstance(GameObject owner, Action onTimeout, int seconds)
		{
			UnityTimer timer = owner.AddComponent<UnityTimer>();
			timer.onTimeout = onTimeout;
			timer.seconds = seconds;
			return timer;
		}

		public void StartTimer()
		{
			deadline = DateTime.UtcNow.AddSeconds(seconds);
		}

		void Update()
		{
			if (deadline.HasValue && DateTime.UtcNow >= deadline.Value) {
				// Clearing the deadline before the callback makes the timer fire once; calling
				// StartTimer again re-arms it.
				deadline = null;
				onTimeout();
			}
		}
	}
}
