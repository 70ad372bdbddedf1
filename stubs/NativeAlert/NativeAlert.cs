// Stand-in for the native alert plug-in (the device's modal dialog): draws its title, message and buttons through OnGUI, takes the touches and the back key while it is up, and answers the object that asked by SendMessage "AlertButtonClicked"(label), or "AlertButtonCanceled" on the back key.
using UnityEngine;

public class NativeAlert : MonoBehaviour
{
	static NativeAlert current;

	GameObject receiver;
	string title;
	string message;
	string[] buttons;

	public static void Show(GameObject receiver, string title, string message, params string[] buttons)
	{
		if (current == null)
		{
			GameObject go = new GameObject("NativeAlert");
			DontDestroyOnLoad(go);
			current = go.AddComponent<NativeAlert>();
		}
		current.receiver = receiver;
		current.title = title;
		current.message = message;
		current.buttons = buttons;
	}

	static Rect ButtonRect(int index, int count)
	{
		float left = Screen.width * 0.5f - (count * 160f + (count - 1) * 40f) * 0.5f;
		return new Rect(left + index * 200f, Screen.height * 0.5f + 40f, 160f, 40f);
	}

	void OnGUI()
	{
		GUI.Box(new Rect(Screen.width * 0.5f - 200f, Screen.height * 0.5f - 100f, 400f, 200f), title);
		GUI.Label(new Rect(Screen.width * 0.5f - 180f, Screen.height * 0.5f - 60f, 360f, 90f), message);
		for (int i = 0; i < buttons.Length; i++)
		{
			GUI.Button(ButtonRect(i, buttons.Length), buttons[i]);
		}

		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Input.SetKey(KeyCode.Escape, false);
			Answer("AlertButtonCanceled", null);
		}
		else if (Input.GetMouseButtonDown(0))
		{
			Input.SetKey(KeyCode.Mouse0, false);
			Vector2 touch = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			for (int i = 0; i < buttons.Length; i++)
			{
				if (ButtonRect(i, buttons.Length).Contains(touch))
				{
					Answer("AlertButtonClicked", buttons[i]);
					break;
				}
			}
		}
	}

	void Answer(string reply, string label)
	{
		current = null;
		Destroy(gameObject);
		if (receiver != null)
		{
			receiver.SendMessage(reply, label, SendMessageOptions.DontRequireReceiver);
		}
	}
}
