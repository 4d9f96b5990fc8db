/*
 * Path progress is runDistance / pathLength clamped to 0..1, so 250 of 1000 gives 0.25.
 */
using UnityEngine;

public class ItemCreateManager : SingletonBase<ItemCreateManager>
{
    public float pathLength = 1000;
    public float runDistance;

    public float GetPathProgess()
    {
        return Mathf.Clamp(runDistance / pathLength, 0, 1);
    }
}
