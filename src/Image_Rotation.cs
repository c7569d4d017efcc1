/*
 * Spins its object clockwise about Z at rotation_Speed degrees per second whenever the shared
 * static START_ROTATION_FLAG is set.
 */
using UnityEngine;

/// <summary>
/// 探索中の印。START_ROTATION_FLAG が立っている間、回り続ける。
/// </summary>
public class Image_Rotation : MonoBehaviour
{
    public static bool START_ROTATION_FLAG;

    //1 秒に回る角度
    [SerializeField]
    private float rotation_Speed = 360f;

    void Update()
    {
        if (START_ROTATION_FLAG)
        {
            // Unscaled delta time keeps it spinning while the game is paused.
            transform.Rotate(0, 0, -rotation_Speed * Time.unscaledDeltaTime);
        }
    }
}
