/*
 * REUnit subclass that adds no members or behaviour of its own.
 */
using UnityEngine;

public class CEUnit : REUnit
{
    public CEUnit() { }
}
