/*
 * Drives the gameplay camera, which follows a target at a distance of offset scaled by zoom. Pinch
 * and scroll input set a target zoom, which is clamped and then mapped to a target tilt and
 * offset. Chapter 5 uses its own range and mapping. Update eases zoom, offset and tilt toward
 * those targets and saves them into CritterEscape statics, which Start reads back in. LateUpdate
 * then moves the camera and pitches it, and the zoom animations take over temporarily through
 * AnimatedCamera.
 */
using System.Collections;
using UnityEngine;

public class CameraController : MonoBehaviour
{
	private enum Orientations
	{
		UP = 0,
		DOWN = 1
	}

	public Transform target;

	public Vector3 offset = new Vector3(0f, 15f, -8f);

	public Vector3 tilt;

	public float zoom;

	private Orientations LastOrientation;

	private Vector3 BaseOffset;

	private Vector3 BaseTilt;

	private Transform CachedTransform;

	private Vector3 TargetOffset;

	private Vector3 TargetTilt;

	private float TargetZoom = 2f;

	private bool AnimatedCamera;

	private Collider cachedLevelCollider;

	private float zoomSpeed = 3f;

	private void Awake()
	{
		BaseTilt = new Vector3(60f, 0f, 0f);
		BaseOffset = new Vector3(0f, 15f, -8f);
		CachedTransform = transform;
		CachedTransform.localEulerAngles = BaseTilt;
	}

	private void Start()
	{
		// Chapter 5 starts lower and pushes the far clip plane out to 10000.
		if (xmGameData.selectChapterNum == 5)
		{
			offset = new Vector3(0f, 6f, -8f);
			Camera.mainCamera.farClipPlane = 10000f;
		}
		else
		{
			offset = BaseOffset;
		}
		// Restores the zoom, offset and tilt that the previous camera saved in Update, so the view
		// carries over between scenes.
		TargetZoom = CritterEscape.LastZoomLevel;
		TargetOffset = CritterEscape.LastOffsetLevel;
		TargetTilt = CritterEscape.LastTiltLevel;
		CachedTransform.position = new Vector3(0f, 0f, 0f);
		CritterEscape.CameraController = this;
	}

	public void SetTarget(Transform t)
	{
		target = t;
	}

	private void Update()
	{
		if (!AnimatedCamera && CritterEscape.GameplayActive)
		{
			if (Input.touchCount > 1)
			{
				Touch firstTouch = Input.GetTouch(0);
				Touch secondTouch = Input.GetTouch(1);
				Vector2 touchGap = firstTouch.position - secondTouch.position;
				Vector2 lastTouchGap = firstTouch.position - firstTouch.deltaPosition - (secondTouch.position - secondTouch.deltaPosition);
				// Compares squared finger distances. When the fingers spread apart the delta is
				// positive, so TargetZoom drops and the camera moves closer.
				float pinchDelta = touchGap.sqrMagnitude - lastTouchGap.sqrMagnitude;
				if (xmGameData.selectChapterNum == 5)
				{
					TargetZoom -= pinchDelta * 5E-06f;
				}
				else
				{
					TargetZoom -= pinchDelta * 3E-06f;
				}
			}
			if (Input.GetAxis("Mouse ScrollWheel") != 0f)
			{
				// A positive scroll value lowers TargetZoom one unit per axis unit.
				TargetZoom -= Input.GetAxis("Mouse ScrollWheel");
			}
		}
		if (xmGameData.selectChapterNum == 5)
		{
			if (TargetZoom < 0.8f)
			{
				TargetZoom = 0.8f;
			}
			if (TargetZoom > 3.2f)
			{
				TargetZoom = 3.2f;
			}
			// This is always true after the clamp, so chapter 5 maps its whole 0.8 to 3.2 range.
			// For example, zoom 3.2 gives zoomStep 1.2, tilt 68 and offset z -3.2.
			if (TargetZoom <= 3.2f)
			{
				float zoomStep = TargetZoom - 2f;
				TargetTilt = new Vector3(50f + 15f * zoomStep, 0f, 0f);
				TargetOffset = new Vector3(0f, 10f, -8f + 4f * zoomStep);
			}
		}
		else
		{
			if (TargetZoom < 2f)
			{
				TargetZoom = 2f;
			}
			if (TargetZoom > 5f)
			{
				TargetZoom = 5f;
			}
			// Above zoom 3 the tilt and offset keep their last values. For example, zoom 2.5 gives
			// zoomStep 0.5, a tilt of 74.5 and an offset z of -4.5.
			if (TargetZoom <= 3f)
			{
				float zoomStep = TargetZoom - 2f;
				if (zoomStep > 1f)
				{
					zoomStep = 1f;
				}
				TargetTilt = new Vector3(60f + 29f * zoomStep, 0f, 0f);
				TargetOffset = new Vector3(0f, 15f, -8f + 7f * zoomStep);
			}
		}
		// Saved every frame, so the next camera's Start can resume from these values.
		CritterEscape.LastZoomLevel = TargetZoom;
		CritterEscape.LastOffsetLevel = TargetOffset;
		CritterEscape.LastTiltLevel = TargetTilt;
		// Each frame covers 5 × deltaTime of the remaining gap. At 60 fps that is about 8 percent
		// per frame.
		zoom -= (zoom - TargetZoom) * Time.deltaTime * 5f;
		offset = Vector3.Slerp(offset, TargetOffset, Time.deltaTime * 5f);
		tilt = Vector3.Slerp(tilt, TargetTilt, Time.deltaTime * 5f);
	}

	private void LateUpdate()
	{
		if (!CritterEscape.GameplayActive)
		{
			return;
		}
		if (target != null)
		{
			if (!AnimatedCamera)
			{
				if (CritterEscape.ActiveLineDrawer != null && CritterEscape.ActiveLineDrawer.isDrawing)
				{
					// Divides by timeScale so that zoomSpeed × deltaTime stays near real time
					// while time is slowed. A timeScale of 0.25 gives a zoomSpeed of 4.
					zoomSpeed = 1f / Time.timeScale;
				}
				else
				{
					zoomSpeed = 2.5f;
				}
			}
			// At zoom 2 with offset (0, 15, -8), the goal is 30 units above the target and 16
			// units behind it.
			CachedTransform.position = Vector3.Slerp(CachedTransform.position, target.position + offset * zoom, zoomSpeed * Time.deltaTime);
			TurnTowardPoint(target.position, 2.5f, new Vector2(55f, 65f));
		}
	}

	public void TurnTowardPoint(Vector3 thePosition, float speed)
	{
		Vector3 relPos = thePosition - CachedTransform.position;
		// Skips the turn when the point coincides with the camera, because LookRotation needs a
		// nonzero direction.
		if (relPos != Vector3.zero)
		{
			CachedTransform.rotation = Quaternion.Slerp(CachedTransform.rotation, Quaternion.LookRotation(relPos), speed * Time.deltaTime);
		}
	}

	public void TurnTowardPoint(Vector3 thePosition, float speed, Vector2 limits)
	{
		// Eases only the pitch toward tilt.x and keeps the current yaw and roll.
		CachedTransform.rotation = Quaternion.Slerp(CachedTransform.rotation, Quaternion.Euler(tilt.x, CachedTransform.localEulerAngles.y, CachedTransform.localEulerAngles.z), speed * Time.deltaTime);
	}

	public void FacePoint(Vector3 thePosition)
	{
		Vector3 relPos = thePosition - CachedTransform.position;
		if (relPos != Vector3.zero)
		{
			CachedTransform.rotation = Quaternion.LookRotation(relPos);
		}
	}

	public void AnimateTriforceZoom()
	{
		AnimatedCamera = true;
		offset = new Vector3(0f, 5f, -8f);
		TargetZoom = 1.5f;
	}

	public void AnimateZoomToCritter(float time)
	{
		AnimatedCamera = true;
		StartCoroutine(AnimateZoomToCritterLoop(time, zoomSpeed, false));
	}

	public void AnimateZoomToCritter(float time, float speed)
	{
		AnimatedCamera = true;
		StartCoroutine(AnimateZoomToCritterLoop(time, speed, true));
	}

	/// <summary>
	/// Saves the rate, offset and target zoom, holds a close-up for the given time, then restores
	/// them. LateUpdate leaves zoomSpeed alone while AnimatedCamera is set.
	/// </summary>
	private IEnumerator AnimateZoomToCritterLoop(float time, float speed, bool resetRate)
	{
		float tempRate = zoomSpeed;
		zoomSpeed = speed;
		Vector3 tempOffset = new Vector3(offset.x, offset.y, offset.z);
		float tempTargetZoom = TargetZoom;
		offset = new Vector3(0f, 5f, -8f);
		TargetZoom = 1.7f;
		yield return new WaitForSeconds(time);
		offset = new Vector3(tempOffset.x, tempOffset.y, tempOffset.z);
		TargetZoom = tempTargetZoom;
		zoomSpeed = tempRate;
		AnimatedCamera = false;
	}
}
