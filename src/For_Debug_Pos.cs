/*
 * Logs the object's starting position once and then re-reads its position each frame.
 */
using UnityEngine;

public class For_Debug_Pos : MonoBehaviour
{
    Vector3 pos;
    Transform this_trs;

    void Start()
    {
        this_trs = GetComponent<Transform>();
        pos = this_trs.position;
        Debug.Log("Position: " + pos.ToString());
    }

    void Update()
    {
        pos = this_trs.position;
    }
}
