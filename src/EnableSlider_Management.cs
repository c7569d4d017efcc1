/*
 * Makes the attached Slider a whole-number 0/1 switch and, once Slider_Init has run, saves its
 * value as the GazeTraceEnable setting on every change.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// スライダーを 0 / 1 のスイッチにして、その状態を設定ファイル (GazeTraceEnable) に保存する
/// </summary>
[RequireComponent(typeof(Slider))]
public class EnableSlider_Management : MonoBehaviour
{
    public void Slider_Init(string key)
    {
        Slider slider = GetComponent<Slider>();
        slider.minValue = 0;
        slider.maxValue = 1;
        slider.wholeNumbers = true;

        //次のタイトルで同じ状態を表示するために保存する
        slider.onValueChanged.AddListener((float f) =>
        {
            // The setting saved is always GazeTraceEnable; key only labels the log line.
            SettingRepository.Save(SettingRepository.GeneralSetting.GazeTraceEnable, ((int)slider.value).ToString());
            Debug.Log(key + ":" + slider.value);
        });
    }
}
