/*
 * Abstract base for gesture components, exposing state, start and current positions and start time
 * that only subclasses can set.
 */
using UnityEngine;
using dfTouch = dfTouchInput;

public abstract class dfGestureBase : MonoBehaviour
{
    #region Public properties
    
    public dfGestureState State { get; protected set; }
	
	public Vector2 StartPosition { get; protected set; }
	
	public Vector2 CurrentPosition { get; protected set; }
    
    public float StartTime { get; protected set; }
	
	public dfControl Control
	{
		get
		{
			// Looked up once on first access, then cached.
			if( control == null )
				control = GetComponent<dfControl>();
			return control;
		}
	}
	#endregion
	
	#region Private variables

	private dfControl control;
	
	#endregion

}
