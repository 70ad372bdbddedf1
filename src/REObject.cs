/*
 * Base component for registered objects. Awake caches the transform and collider, Start registers
 * with the REGame registry and keeps the returned ID before calling OnInitialized, Update forwards
 * to OnEnterFrame, and OnDestroy calls OnDestroyed before unregistering. Subclasses override these
 * virtual hooks rather than the Unity messages.
 */
using UnityEngine;

public class REObject : MonoBehaviour
{
	public string InternalName;
	[HideInInspector] public Transform CachedTransform;
	[HideInInspector] public Collider CachedCollider;
	protected int ID;
	protected REGame Registry;

	private void Awake ()
	{
		REGame.Disabled = false;
		CachedTransform = transform;
		CachedCollider = collider;
	}

	private void Start ()
	{
		Registry = REGame.GetGameInstanceObject();
		ID = Registry.RegisterObject(this);
		OnInitialized();
	}

	private void Update ()
	{
		OnEnterFrame();
	}

	private void OnDestroy ()
	{
		OnDestroyed();
		// ID is still 0 when the object is destroyed before Start ran, so there is no registration
		// to undo.
		if (ID != 0)
		{
			Registry.UnRegisterObject(ID);
		}
	}

	public virtual void OnInitialized ()
	{
	}

	public virtual void OnEnterFrame ()
	{
	}

	public virtual void OnDestroyed ()
	{
	}
}
