/*
 * Holds references to three star sprites. It has no behavior of its own.
 */
using UnityEngine;

public class xmStarsItem : MonoBehaviour {
    public dfSprite star1;
    public dfSprite star2;
    public dfSprite star3;
}
