/*
 * Fires a projectile that homes in on Target, spawning BlastPrefab once when it starts and again
 * when it is destroyed. Update turns and moves it each frame until it is close enough to the
 * offset target point. If Target is null or goes missing, it is destroyed at once, which still
 * triggers the closing blast.
 */
using UnityEngine;

public class LaserBlastIntro : MonoBehaviour {

	public GameObject BlastPrefab;
	public Transform CachedTransform;
	public Vector3 RotationalOffset;
	public Vector3 PositionalOffset;
	[HideInInspector] public Transform Target;
	public float Speed = 1;

	private void Start () {
		Instantiate(BlastPrefab, CachedTransform.position, CachedTransform.rotation);
	}
	
	// Update is called once per frame
	private void Update () {
		if (Target != null) {
			FacePoint(Target.position);
			// Moves at most Speed * Time.deltaTime units per frame toward the target point shifted
			// by PositionalOffset. With Speed 10 at 0.02 seconds per frame, that is 0.2 units.
			CachedTransform.position = Vector3.MoveTowards(CachedTransform.position, Target.position + PositionalOffset, Speed * Time.deltaTime);
			float sqrDistance = (CachedTransform.position - (Target.position + PositionalOffset)).sqrMagnitude;
			// The squared distance is compared with this frame's step length. With the numbers
			// above, it is destroyed once the squared distance drops below 0.2.
			if (sqrDistance < (Speed * Time.deltaTime)) {
				Destroy (gameObject);
			}
		} else {
			Destroy (gameObject);
		}
	}

	private void OnDestroy () {
		Instantiate(BlastPrefab, CachedTransform.position, CachedTransform.rotation);
	}

	private void FacePoint (Vector3 thePosition) {
		Vector3 theTarget = thePosition - CachedTransform.position;
		// LookRotation needs a non-zero direction, so an exact overlap keeps the previous
		// rotation.
		if (theTarget != Vector3.zero) {
			CachedTransform.rotation = Quaternion.LookRotation(theTarget);
			// RotationalOffset is added to the Euler angles after aiming, which corrects a model
			// that does not point along its forward axis.
			CachedTransform.eulerAngles = new Vector3(CachedTransform.eulerAngles.x + RotationalOffset.x, CachedTransform.eulerAngles.y + RotationalOffset.y, CachedTransform.eulerAngles.z + RotationalOffset.z);
		}
	}

}
