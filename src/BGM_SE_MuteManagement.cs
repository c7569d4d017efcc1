using System.Collections;
using UnityEngine;

/// <summary>
/// すべての音のミュートを切り替える。状態はシーンをまたいで残る。
/// </summary>
public static class BGM_SE_MuteManagement
{
    public static bool Is_Mute { get; private set; }

    public static IEnumerator MuteStateChange()
    {
        Is_Mute = !Is_Mute;
        AudioListener.volume = Is_Mute ? 0f : 1f;
        yield return null;
    }
}
