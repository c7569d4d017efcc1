/*
 * Tracks how long a pointer has dwelt on a button and mirrors that time on a Slider, whose range
 * it sets to 0 to 1.5 s. Is_MaxTime reports when the dwell reaches 1.5 s. The owner adds frame
 * time and resets the count.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Dwellの情報を扱うクラス
/// </summary>
public class ButtonDwell
{
    /// <summary>Dwellのカウントの最大値</summary>
    public const float Max_DwellTime = 1.5f;
    /// <summary>Dwellの現在の値</summary>
    public float dwellTime { get; private set; }

    /// <summary>見つめた時間を表示するスライダー</summary>
    private Slider dwellSlider;
    /// <summary>最大値に到達したかどうかを確認するプロパティ</summary>
    public bool Is_MaxTime { get { return dwellTime >= Max_DwellTime; } }

    /// <summary>
    /// A null slider makes this constructor throw.
    /// </summary>
    public ButtonDwell(Slider slider)
    {
        dwellSlider = slider;
        dwellSlider.maxValue = Max_DwellTime;
        dwellSlider.value = 0;
    }

    /// <summary>
    /// 表示しているスライダーを変更する
    /// </summary>
    /// <param name="delta">前回Updateした時との差分を入力</param>
    public void Add_DeltaTime(float delta)
    {
        // The count is not clamped and can pass 1.5, but the Slider clamps the value it shows to
        // its maxValue.
        dwellTime += delta;
        dwellSlider.value = dwellTime;
    }

    /// <summary>
    /// 初期化する
    /// </summary>
    public void Reset_DwellTime()
    {
        dwellTime = 0;
        dwellSlider.value = dwellTime;
    }

}
