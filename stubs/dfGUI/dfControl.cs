// Stand-in for dfControl (Daikon Forge dfGUI): the base of every control; keeps its state, and DoClick() does what a click does.
using System.Reflection;
using UnityEngine;

public class dfControl : MonoBehaviour
{
	public delegate void MouseEventHandler(dfControl control, dfMouseEventArgs mouseEvent);

	public event MouseEventHandler Click;
	public bool IsVisible = true;
	public float Opacity = 1f;
	public Vector2 Size;
	public Color32 Color = new Color32(255, 255, 255, 255);

	public void DoClick()
	{
		var args = new dfMouseEventArgs();
		if (Click != null)
		{
			Click(this, args);
		}
		var signature = new[] { typeof(dfControl), typeof(dfMouseEventArgs) };
		foreach (var component in GetComponents<MonoBehaviour>())
		{
			var method = component.GetType().GetMethod("OnClick", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, signature, null);
			if (method != null)
			{
				method.Invoke(component, new object[] { this, args });
			}
		}
	}
}
