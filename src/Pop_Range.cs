/*
 * Immutable float wrapper; a negative value logs an error but is still stored, and ChangeValue
 * returns a new instance.
 */
using UnityEngine;

public class Pop_Range
{
    public float Value { get; }

    public Pop_Range(float value)
    {
        if (value < 0.0f)
        {
            Debug.LogError("value is minus");
        }

        this.Value = value;
    }

    public Pop_Range ChangeValue(float value)
    {
        return new Pop_Range(value);
    }
}
