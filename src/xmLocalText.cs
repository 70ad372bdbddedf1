/*
 * In Awake, sets the sibling dfLabel's text to the localized string for id.
 */
using UnityEngine;

public class xmLocalText : MonoBehaviour {

	public string id;
	dfLabel label;

	// Use this for initialization
	void Awake () {
		label = GetComponent<dfLabel>();
		Init();
	}
	void Init()
	{
		// Needs xmLocalizationManager.instance already parsed, though Awake order across objects
		// is not guaranteed; a missing instance or an unknown id throws here.
		label.Text = xmLocalizationManager.instance.GetText(id);
	}
}
