using UnityEngine;

/// <summary>
/// デルタタイムを扱うオブジェクト
/// </summary>
public class DeltaTime
{
    #region Property
    private float value;
    #endregion

    private const float zero = 0;

    /// <summary>
    /// デルタタイムの取得
    /// </summary>
    public float GetValue
    {
        get
        {
            return value;
        }
    }

    /// <summary>
    /// 引数を初期値としてこのクラスのインスタンスを初期化する
    /// </summary>
    /// <param name="_value"></param>
    public DeltaTime(float _value)
    {
        value = _value;
    }

    /// <summary>
    /// デルタタイムを加算する
    /// </summary>
    /// <returns>加算後のインスタンス</returns>
    public DeltaTime AddDeltaTime()
    {
        // Instances are immutable; a caller must keep the returned object, or the added time is
        // lost.
        return new DeltaTime(value + Time.deltaTime);
    }

    /// <summary>
    /// デルタタイムを０にする
    /// </summary>
    /// <returns></returns>
    public DeltaTime Reset()
    {
        return new DeltaTime(zero);
    }
}
