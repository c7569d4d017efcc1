/*
 * Draws a fading trail of the mouse position as one LineRenderer polyline. Each Update while
 * Title_Manager.GazeTrace_Flag is set adds a world point with its unscaled timestamp, drops points
 * older than GazeTrace_Time, and sends the rest to the renderer. StateReset_Method clears the
 * trail and re-reads flag, colour and width from the Title_Manager statics. The two lists stay
 * index-aligned.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 視線の軌跡を LineRenderer で描く。Title_Manager.GazeTrace_Flag が立っている間、
/// 直近 GazeTrace_Time 秒の視線を GazeTrace_Width px の太さ、GazeTrace_Color の色でつなぐ。
/// </summary>
[RequireComponent(typeof(LineRenderer))]
public class GazeLinkLine_Create : MonoBehaviour
{
    //カメラからの距離
    private const float Distance = 1f;

    private LineRenderer lineRenderer;
    //視線の座標と取得した時刻
    private readonly List<Vector3> gaze_Points = new List<Vector3>();
    private readonly List<float> gaze_Times = new List<float>();

    void Awake()
    {
        lineRenderer = GetComponent<LineRenderer>();
        lineRenderer.useWorldSpace = true;
        // Resetting in Awake applies the current Title_Manager settings before the first Update.
        StateReset_Method();
    }

    void Update()
    {
        // While tracing is off or no main camera exists, nothing is added or pruned, so old points
        // wait in the lists until the next reset.
        if (!Title_Manager.GazeTrace_Flag || Camera.main == null)
        {
            return;
        }

        Vector3 screen = Input.mousePosition;
        // Mouse positions become world points Distance (1 unit) in front of the main camera.
        gaze_Points.Add(Camera.main.ScreenToWorldPoint(new Vector3(screen.x, screen.y, Distance)));
        // Unscaled time keeps the trail ageing even when Time.timeScale is 0.
        gaze_Times.Add(Time.unscaledTime);

        //残留時間を過ぎた点を消す
        while (gaze_Times.Count > 0 && Time.unscaledTime - gaze_Times[0] > Title_Manager.GazeTrace_Time)
        {
            // Both lists drop index 0 together to stay aligned. With GazeTrace_Time 2, a point
            // stamped at 10.0 is removed at 12.5, since 2.5 > 2.
            gaze_Times.RemoveAt(0);
            gaze_Points.RemoveAt(0);
        }

        lineRenderer.positionCount = gaze_Points.Count;
        lineRenderer.SetPositions(gaze_Points.ToArray());
    }

    /// <summary>
    /// 今の設定を取り込み、軌跡を消して最初から描く
    /// </summary>
    public void StateReset_Method()
    {
        gaze_Points.Clear();
        gaze_Times.Clear();
        lineRenderer.positionCount = 0;
        lineRenderer.enabled = Title_Manager.GazeTrace_Flag;
        lineRenderer.startColor = Title_Manager.GazeTrace_Color;
        lineRenderer.endColor = Title_Manager.GazeTrace_Color;

        //1 px の幅をワールド座標に直す
        float pixel = 0.01f;
        if (Camera.main != null)
        {
            // This is the world length of one screen pixel at the trail's depth. For example,
            // 0.002 units per pixel with GazeTrace_Width 5 gives a 0.01 wide line; without a
            // camera, 0.01 per pixel is assumed.
            pixel = Vector3.Distance(Camera.main.ScreenToWorldPoint(new Vector3(0, 0, Distance)), Camera.main.ScreenToWorldPoint(new Vector3(1, 0, Distance)));
        }
        lineRenderer.startWidth = Title_Manager.GazeTrace_Width * pixel;
        lineRenderer.endWidth = Title_Manager.GazeTrace_Width * pixel;
    }

    /// <summary>
    /// 軌跡の表示を切り替えて、最初から描く
    /// </summary>
    public void gazeLinkLineBoolReset()
    {
        // Flipping the flag and then resetting makes the renderer's enabled state follow the new
        // value on an empty trail.
        Title_Manager.GazeTrace_Flag = !Title_Manager.GazeTrace_Flag;
        StateReset_Method();
    }
}
