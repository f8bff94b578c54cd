/*
 * Exposes the inherited InitComponents as a public Init call on an object that also requires an
 * Animation component.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class UniversalAVComponents : AudioVideoComponent
{
    public void Init()
    {
        InitComponents();
    }
}
