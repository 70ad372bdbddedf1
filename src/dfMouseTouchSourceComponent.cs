/*
 * Supplies a mouse-driven touch input source, created on first request and withheld outside the
 * editor when editorOnly is set; each GUI event updates its alternate-touch modes from the
 * modifier keys.
 */
using UnityEngine;

[AddComponentMenu( "Daikon Forge/Input/Debugging/Simulate Touch with Mouse" )]
public class dfMouseTouchSourceComponent : dfTouchInputSourceComponent
{

    #region Public properties

    public bool editorOnly = true;

    public override IDFTouchInputSource Source
    {
        get
        {
            if( editorOnly && !Application.isEditor )
                return null;

            if( source == null )
                source = new dfMouseTouchInputSource();

            return source;
        }
    }

    #endregion

    #region Unity events

    public void Start()
    {
    }

    public void OnGUI()
    {
        if( source != null )
        {
            // No Control or Shift selects mirror mode; Shift, with or without Control, selects
            // parallel.
            source.MirrorAlt = !Event.current.control && !Event.current.shift;
            source.ParallelAlt = !source.MirrorAlt && Event.current.shift;
        }
    }

    #endregion

    #region Private variables

    private dfMouseTouchInputSource source;

    #endregion

}
