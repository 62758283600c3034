// A small working replacement for More Effective Coroutines (MovementEffects): Timing steps each IEnumerator<float>
// once a frame, after the scripts' Update; CancelWith stops one when its object is destroyed.
using System.Collections.Generic;
using UnityEngine;

namespace MovementEffects
{
	public static class Timing
	{
		static readonly List<IEnumerator<float>> running = new List<IEnumerator<float>>();

		static Timing()
		{
			Host.update += () =>
			{
				foreach (IEnumerator<float> e in running.ToArray())
					try
					{
						if (!e.MoveNext()) running.Remove(e);
					}
					catch (System.Exception x)
					{
						running.Remove(e);
						Debug.LogException(x);
					}
			};
		}

		public static IEnumerator<float> RunCoroutine(IEnumerator<float> coroutine)
		{
			running.Add(coroutine);
			return coroutine;
		}

		public static IEnumerator<float> CancelWith(this IEnumerator<float> coroutine, GameObject gameObject)
		{
			while (gameObject && coroutine.MoveNext()) yield return coroutine.Current;
		}
	}
}
