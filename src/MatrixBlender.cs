/*
 * Animates a camera's projection matrix from its current value to a target over a given time,
 * element by element. BlendToMatrix stops any blend already running on this component, then starts
 * LerpFromTo. LerpFromTo measures real time, so the blend is unaffected by Time.timeScale, and it
 * finishes by setting the target exactly.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Camera))]
public class MatrixBlender : MonoBehaviour {
 
	static public Matrix4x4 MatrixLerp (Matrix4x4 src, Matrix4x4 dest, float time, float duration, bool inverse) {
	    var ret = new Matrix4x4 ();
	    for (int i = 0; i < 16; i++) 
		{
			// The inverse flag picks eased SmoothStep over linear interpolation for all 16
			// entries.
			if (inverse)
			{
				ret[i] = Mathf.SmoothStep(src[i], dest[i], time);
			}
			else
			{
				ret [i] = Mathf.Lerp (src [i], dest [i], time);
			}
 		}
	    return ret;
	}

	private System.Collections.IEnumerator LerpFromTo(Matrix4x4 src, Matrix4x4 dest, float duration, bool inverse) {
	    var startTime = Time.realtimeSinceStartup;
	    while (Time.realtimeSinceStartup - startTime < duration) {
	        camera.projectionMatrix = MatrixLerp (src, dest, (Time.realtimeSinceStartup - startTime) / duration, duration, inverse);
	        yield return 1;
	    }
	    camera.projectionMatrix = dest;
	}
	
	public Coroutine BlendToMatrix (Matrix4x4 targetMatrix, float duration) {
	    StopAllCoroutines ();
	    return StartCoroutine (LerpFromTo(camera.projectionMatrix, targetMatrix, duration, false));
	}
	
	public Coroutine BlendToMatrix (Matrix4x4 targetMatrix, float duration, bool inverse) {
	    StopAllCoroutines ();
	    return StartCoroutine (LerpFromTo(camera.projectionMatrix, targetMatrix, duration, inverse));
	}
}
