/*
 * Flips a static mute flag and sets the global AudioListener volume to 0 or 1 to match, as a
 * one-frame coroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// すべての音のミュートを切り替える。状態はシーンをまたいで残る。
/// </summary>
public static class BGM_SE_MuteManagement
{
    private static bool is_Mute;

    public static IEnumerator MuteStateChange()
    {
        is_Mute = !is_Mute;
        AudioListener.volume = is_Mute ? 0f : 1f;
        yield return null;
    }
}
