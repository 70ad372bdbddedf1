/*
 * Animates sprite alpha, scale or screen position over real time. InterpolateGUI builds a record,
 * applies its start value at once and adds it to Running. It also creates a persistent driver
 * object whose Update calls Step every frame. Step applies each record at its clamped progress and
 * drops it once it reaches the end. Apply eases the time fraction and writes the result into the
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public static class SelrolinGUIInterpolation
{
	public enum ModTypes
	{
		ALPHA,
		POSITION,
		SCALE
	}

	public enum InterpolationTypes
	{
		EASEIN,
		EASEOUT,
		EASEINOUT,
		LINEAR,
		ELASTIC,
		THUMP,
		SHORTTHUMP
	}

	public class Interpolation
	{
		public Sprite Target;
		public ModTypes ModType;
		public InterpolationTypes InterpolationType;
		public Vector3 From;
		public Vector3 To;
		public float StartTime;
		public float Duration;
		public Vector3 Moved;
	}

	public static List<Interpolation> Running = new List<Interpolation>();
	public static SelrolinGUIInterpolationDriver Driver;

	public static void InterpolateGUI(Sprite target, ModTypes modType, InterpolationTypes interpolationType, Vector3 from, Vector3 to, float seconds)
	{
		if (target == null)
		{
			return;
		}

		// A new alpha or scale animation replaces any running one of the same kind on that sprite.
		// Position animations are kept and add up, because each one applies only its own offset.
		if (modType != ModTypes.POSITION)
		{
			Running.RemoveAll(i => i.Target == target && i.ModType == modType);
		}

		Interpolation interpolation = new Interpolation();
		interpolation.Target = target;
		interpolation.ModType = modType;
		interpolation.InterpolationType = interpolationType;
		interpolation.From = from;
		interpolation.To = to;
		interpolation.StartTime = Time.realtimeSinceStartup;
		// SHORTTHUMP runs for a fifth of the requested time: 2 seconds becomes 0.4.
		interpolation.Duration = interpolationType == InterpolationTypes.SHORTTHUMP ? seconds * 0.2f : seconds;
		interpolation.Moved = Vector3.zero;

		// A zero or negative duration jumps straight to the end value and never enters Running.
		if (interpolation.Duration <= 0f)
		{
			Apply(interpolation, 1f);
			return;
		}

		Apply(interpolation, 0f);
		Running.Add(interpolation);

		if (Driver == null)
		{
			GameObject driverObject = new GameObject("SelrolinGUIInterpolation");
			Object.DontDestroyOnLoad(driverObject);
			Driver = driverObject.AddComponent<SelrolinGUIInterpolationDriver>();
		}
	}

	public static void Step()
	{
		float now = Time.realtimeSinceStartup;
		// Looping over a copy lets finished records be removed from Running inside the loop.
		foreach (Interpolation interpolation in Running.ToArray())
		{
			// Only records with a positive Duration reach Running, so this never divides by zero.
			float t = Mathf.Clamp01((now - interpolation.StartTime) / interpolation.Duration);
			Apply(interpolation, t);
			if (t >= 1f)
			{
				Running.Remove(interpolation);
			}
		}
	}

	public static void Apply(Interpolation interpolation, float t)
	{
		Sprite target = interpolation.Target;
		float progress = Ease(interpolation.InterpolationType, t);

		switch (interpolation.ModType)
		{
			case ModTypes.ALPHA:
				target.Alpha = Value(interpolation, interpolation.From.x, interpolation.To.x, progress, t);
				break;
			case ModTypes.SCALE:
				target.Scale = Value(interpolation, interpolation.From.x, interpolation.To.x, progress, t);
				break;
			case ModTypes.POSITION:
				// Position moves by the change from the offset already applied, not to an absolute
				// place, so other moves of the sprite are kept. For example, From (0,0) To (100,0)
				// at progress 0.3 and then 0.5 shifts x by 30 and then by 20.
				Vector3 moved = (interpolation.To - interpolation.From) * progress;
				Rect position = target.ScreenPosition;
				position.x += moved.x - interpolation.Moved.x;
				position.y += moved.y - interpolation.Moved.y;
				target.ScreenPosition = position;
				interpolation.Moved = moved;
				break;
		}
	}

	static float Value(Interpolation interpolation, float from, float to, float progress, float t)
	{
		// At the end the exact target is returned, so the thump bump leaves no residue.
		if (t >= 1f)
		{
			return to;
		}

		float value = from + (to - from) * progress;
		// THUMP adds a sine bump, scaled by the target, that peaks halfway. With From and To both
		// 1, scale reaches 1.3 at t 0.5 and returns to 1; SHORTTHUMP peaks at 1.2.
		if (interpolation.InterpolationType == InterpolationTypes.THUMP)
		{
			value += 0.3f * to * (float)System.Math.Sin(t * System.Math.PI);
		}
		else if (interpolation.InterpolationType == InterpolationTypes.SHORTTHUMP)
		{
			value += 0.2f * to * (float)System.Math.Sin(t * System.Math.PI);
		}
		return value;
	}

	/// <summary>
	/// Maps the time fraction t to progress; THUMP and SHORTTHUMP use the linear default.
	/// </summary>
	public static float Ease(InterpolationTypes interpolationType, float t)
	{
		if (t >= 1f)
		{
			return 1f;
		}

		switch (interpolationType)
		{
			case InterpolationTypes.EASEIN:
				return t * t;
			case InterpolationTypes.EASEOUT:
				return t * (2f - t);
			case InterpolationTypes.EASEINOUT:
				// For example, t 0.25 gives 0.125 and t 0.75 gives 0.875.
				return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case InterpolationTypes.ELASTIC:
				// Starts at 0 at t 0, overshoots past 1, then settles toward it.
				return (float)(System.Math.Pow(2.0, -10.0 * t) * System.Math.Sin((10.0 * t - 0.75) * (2.0 * System.Math.PI / 3.0))) + 1f;
			default:
				return t;
		}
	}
}
