/*
 * Fade helpers: the progress is the time since startTime over duration, held within 0..1. linear
 * moves from "from" to "to" in proportion to it, sqrt by its square root, so it starts fast.
 */
using UnityEngine;
using System;

public class Interpolation {
	
	static public float linearInterpolate(float from, float to, float duration, float startTime) {
		return from + (to - from) * progress(duration, startTime);
	}
	
	static public float sqrtInterpolate(float from, float to, float duration, float startTime) {
		return from + (to - from) * (float)Math.Sqrt(progress(duration, startTime));
	}
	
	static private float progress(float duration, float startTime) {
		return Math.Clamp((Time.time - startTime) / duration, 0f, 1f);
	}
}
