// Stand-in for the character assets: the head-look component and the receiver of SetFace.
using UnityEngine;

public class HeadLookController : MonoBehaviour
{
    public static bool look_pos_change;
}

public class FaceExpression : MonoBehaviour
{
    /// <summary>今の表情</summary>
    public string face = "";

    public void SetFace(string name)
    {
        face = name;
    }
}
