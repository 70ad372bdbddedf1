/*
 * Fades a full-screen sprite between black and transparent. FadeIn and FadeOut pass their colours
 * to Fade, which starts FadeCoroutine on this singleton. The coroutine lerps ps.Color each frame
 * over a one-second Duration, then sets the exact end colour. Only FadeIn passes destroy as true,
 * so only a fade-in calls Destroy afterwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FadeManager : PrefabSingleton<FadeManager> {
    public dfSprite ps;

    public void DebugThis() {
        Debug.Log("Instance fademanager");
    }

    IEnumerator FadeCamera() {
        Duration delay = new Duration(2f);
        while (!delay.IsDone()) {
            yield return null;
        }
    }

    public void FadeIn() {
        Fade(new Color(0, 0, 0, 1), new Color(0, 0, 0, 0), true);
    }

    public void FadeOut() {
        Fade(new Color(0, 0, 0, 0), new Color(0, 0, 0, 1), false);
    }

    void Fade(Color from, Color to, bool destroy) {
        StartCoroutine(FadeCoroutine(from, to, destroy));
    }

    public IEnumerator FadeCoroutine(Color start, Color end, bool destroy) {
		Duration delay = new Duration(1f);

        while (!delay.IsDone()) {
            ps.Color = Color.Lerp(start, end, delay.Value01());
            yield return null;
        }
        ps.Color = end;
        if (destroy) {
            Destroy();
        }
    }
}
