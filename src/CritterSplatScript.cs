/*
 * Plays the object's default animation once when the component starts.
 */
using UnityEngine;

public class CritterSplatScript : MonoBehaviour
{
    private void Start()
    {
        animation.Play();
    }
}
