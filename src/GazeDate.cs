/*
 * One immutable gaze sample: a screen point and the time since the previous sample, as built by
 * AOI_DomainService.ReadFile.
 */
using UnityEngine;

public class GazeDate
{
    float delta_Time;
    Vector2 gaze_Point;

    public GazeDate(float delta_time, Vector2 gaze_point)
    {
        delta_Time = delta_time;
        gaze_Point = gaze_point;
    }

    public float Delta_Time { get => delta_Time; }
    public Vector2 Gaze_Point { get => gaze_Point; }
}
