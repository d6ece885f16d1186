// Stand-in for DOTween (DG.Tweening): the audio fade that slowMovement calls, run frame by frame as a
// coroutine of the source.
using System;
using System.Collections;
using UnityEngine;

namespace DG.Tweening {
	public static class AudioSourceTweens {
		public static void DOFade (this AudioSource target, float endValue, float duration) {
			Engine.startRoutine(target, fade(target, endValue, duration));
		}

		static IEnumerator fade (AudioSource target, float endValue, float duration) {
			float from = target.volume, start = Time.time, t = 0;
			while (t < duration) {
				yield return null;
				t = Math.Min(duration, Time.time - start);
				target.volume = from + (endValue - from) * t / duration;
			}
		}
	}
}
