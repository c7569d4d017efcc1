/*
 * Averages a HeatMapClass's gaze points and moves a marker to that mean screen position, hiding it
 * when there are none.
 */
using UnityEngine;

/// <summary>
/// ヒートマップの視線の重心を求めて、その画面座標に印を表示する
/// </summary>
public class Gravity_Center_Calculation : MonoBehaviour
{
    //重心の印 (画面座標に置く UI)
    [SerializeField]
    private RectTransform gravityCenter_Marker;

    public void Create_GravityCenter(HeatMapClass heatMap)
    {
        Vector2[] points = heatMap.Get_GazePoints();
        if (points.Length == 0)
        {
            // An empty point list hides the marker and returns before dividing by zero.
            gravityCenter_Marker.gameObject.SetActive(false);
            return;
        }

        Vector2 sum = Vector2.zero;
        foreach (Vector2 point in points)
        {
            sum += point;
        }
        gravityCenter_Marker.gameObject.SetActive(true);
        // For example, (100, 200) and (300, 400) sum to (400, 600), which over 2 puts the marker
        // at (200, 300).
        gravityCenter_Marker.position = sum / points.Length;
    }
}
