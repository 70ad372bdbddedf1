/*
 * A timer started from Time.time at construction. With a 2 second length and 0.5 seconds elapsed,
 * Value01 gives 0.25. A length of zero or less reads as finished.
 */
using UnityEngine;

public class Duration
{
	public float startTime;

	public float length;

	public Duration(float seconds)
	{
		startTime = Time.time;
		length = seconds;
	}

	public bool IsDone()
	{
		return Time.time - startTime >= length;
	}

	public float Value01()
	{
		if (length <= 0f)
		{
			return 1f;
		}
		return Mathf.Clamp01((Time.time - startTime) / length);
	}
}
