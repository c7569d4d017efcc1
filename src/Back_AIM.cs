/*
 * Each frame, places this object at the AIM_Point object's x and y scaled by 1.2, at z = -100.
 * Start throws if no AIM_Point exists.
 */
using UnityEngine;

public class Back_AIM : MonoBehaviour
{
    private Vector3 position;
    private Vector3 screenToWorldPointPosition;
    GameObject AIM_point;
    Transform aim_point_pos;

    void Start()
    {
        AIM_point = GameObject.Find("AIM_Point");
        aim_point_pos = AIM_point.GetComponent<Transform>();
    }

    void Update()
    {
        position = aim_point_pos.position;
        position.x = position.x * 1.2f;
        position.y =position.y * 1.2f;
        position.z = -100;

        transform.position = position;
    }
}
