using UnityEngine;

public class MouseTgt : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //ターゲットの方向へ向く
        Ray mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);  //視界内マウス位置へのRayを作成
        Vector3 dir = mouseRay.direction.normalized;                       //向きを正規化

        // Only the direction counts; the distance of 16 does not change the rotation.
        transform.LookAt(transform.position + dir * 16.0f);                 //マウスの方向を向く
    }
}
