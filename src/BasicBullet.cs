/*
 * Pushes its Rigidbody once along +z in Start, then destroys itself on its first collision with
 * anything not tagged Bullet.
 */
using UnityEngine;

public class BasicBullet : MonoBehaviour
{
    //弾に加える力
    private Vector3 Vec = new Vector3(0.00000f, 0f, 0.00005f);

    void Start()
    {
        //弾の飛ぶ方向
        GetComponent<Rigidbody>().AddForce(Vec);
    }

    //弾と何かが接触した時に呼ばれる
    private void OnCollisionEnter(Collision col)
    {
        //触れた相手のタグがBullet以外の時に処理を実行
        if (col.gameObject.tag != "Bullet")
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        
    }
}
