/*
 * An axis-aligned rectangle given by two corners, with a containment test and derived center,
 * width and height. The code assumes start_Point holds the smaller coordinate on both axes; if the
 * corners are swapped, IsInErea returns false for every point, and Width and Hight go negative.
 */
using UnityEngine;

public class AOIErea
{
    private Vector2 start_Point;
    private Vector2 end_Point;

    public AOIErea(Vector2 start_point, Vector2 end_point)
    {
        start_Point = start_point;
        end_Point = end_point;
    }

    /// <summary>
    /// 位置が領域内かどうか。
    /// </summary>
    public bool IsInErea(Vector2 point)
    {
        // Both edges are inclusive, so a point on the border shared by two neighbouring areas
        // counts as inside both.
        if (point.x < start_Point.x || end_Point.x < point.x)
        {
            return false;
        }
        else if (point.y < start_Point.y || end_Point.y < point.y)
        {
            return false;
        }
        return true;
    }

    public Vector2 Start_Point { get => start_Point;}
    public Vector2 End_Point { get => end_Point; }
    public Vector2 Center { get => new Vector2((Start_Point.x + End_Point.x) / 2, (Start_Point.y + End_Point.y) / 2); }
    public float Width { get => end_Point.x - start_Point.x; }
    public float Hight { get => end_Point.y - start_Point.y; }
}
