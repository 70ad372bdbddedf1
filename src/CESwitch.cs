/*
 * Runs Activate with the entering object as source, but only while the switch is active and only
 * when that object carries a CEPlayer component.
 */
using UnityEngine;

public class CESwitch : REDirector
{
    public CESwitch() { }


    void OnTriggerEnter(Collider obj)
    {
        if (IsActive)
        {
            if (obj.gameObject.GetComponent<CEPlayer>() != null)
            {
                Activate(obj.gameObject);
            }
        }
    }


    public override void OnActivate(GameObject source)
    {
        base.OnActivate(source);
    }



    public override void OnInitialized()
    {
        base.OnInitialized();
    }

    public override void OnDestroyed()
    {
        base.OnDestroyed();
    }

    public override void OnEnterFrame()
    {
        base.OnEnterFrame();
    }
}
