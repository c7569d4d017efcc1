/*
 * Each frame, moves this object to the world point under the mouse cursor at a fixed depth in
 * front of the main camera, and destroys any Target-tagged object it collides with.
 */
using UnityEngine;

public class AIM : MonoBehaviour
{
    private Vector3 position;
    private Vector3 screenToWorldPointPosition;

    void Start()
    {
    }

    void Update()
    {
        // 画面上のクリック位置を、３次元座標に変換
        position = Input.mousePosition;

        //カメラからどの位置の高さで球を出すか
        position.z = 17.5f;
        // ScreenToWorldPoint reads z as the distance from the camera, so the point sits 17.5 units
        // in front of it.
        screenToWorldPointPosition = Camera.main.ScreenToWorldPoint(position);
        transform.position = screenToWorldPointPosition;
    }

    // ターゲットに触れた時に、ターゲットを消す
    void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Target")
            Destroy(coll.gameObject);
    }
}
