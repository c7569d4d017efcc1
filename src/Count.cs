/*
 * Immutable non-negative float count; a negative input logs an error and leaves the value at zero,
 * and Add returns a new Count.
 */
using UnityEngine;

/// <summary>
/// カウントを表すクラス
/// </summary>
public class Count
{
    float value;
    public float Get_Value { get { return value; } }


    public Count(float _value)
    {
        if (_value < 0)
        {
            Debug.LogError("カウントに負の値が代入されました");
            return;
        }

        value = _value;
    }

    public Count Add(float add_value)
    {
        return new Count(value + add_value);
    }
}
