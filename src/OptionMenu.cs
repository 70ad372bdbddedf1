/*
 * Fades in on start. Back fades out and loads the MainMenu scene after one second, which matches
 * the fade's one-second length.
 */
using UnityEngine;
using System.Collections;

public class OptionMenu : MonoBehaviour {

	void Start () {
        PrefabSingleton<FadeManager>.Instance.FadeIn();
    }

    void Back()
    {
        PrefabSingleton<FadeManager>.Instance.FadeOut();
        StartCoroutine(LoadLevel(1f, "MainMenu"));
    }

    IEnumerator LoadLevel(float delay, string name)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevel(name);
    }

    void Update()
    {
    }
}
