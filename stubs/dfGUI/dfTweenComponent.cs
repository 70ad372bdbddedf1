// Stand-in for the typed tween base of Daikon Forge dfGUI: Play() moves the named member of Target from StartValue to EndValue over Length seconds of scaled time.
using UnityEngine;

public abstract class dfTweenComponent<T> : dfTweenPlayableBase
{
	public Component Target;
	public string MemberName;
	public T StartValue;
	public T EndValue;
	public float Length = 1f;
	public bool IsPlaying;
	private float elapsed;

	public override void Play()
	{
		elapsed = 0f;
		IsPlaying = true;
		Apply(StartValue);
	}

	public void Update()
	{
		if (!IsPlaying)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = Length > 0f ? Mathf.Clamp01(elapsed / Length) : 1f;
		Apply(Lerp(StartValue, EndValue, t));
		IsPlaying = t < 1f;
	}

	private void Apply(T value)
	{
		if (Target == null || string.IsNullOrEmpty(MemberName))
		{
			return;
		}
		var property = Target.GetType().GetProperty(MemberName);
		if (property != null)
		{
			property.SetValue(Target, value);
		}
		else
		{
			Target.GetType().GetField(MemberName).SetValue(Target, value);
		}
	}

	protected abstract T Lerp(T from, T to, float t);
}
