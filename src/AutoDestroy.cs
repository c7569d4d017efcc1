/*
 * Destroys its GameObject DestroyTime seconds after Start runs, two seconds by default.
 */
using UnityEngine;

public class AutoDestroy : MonoBehaviour
{
    //何秒後にインスタンスを破棄するか
    public float DestroyTime = 2.0f;

    void Start()
    {
        //生成後DestroyTime秒経ったらインスタンスを破棄
        Destroy(gameObject, DestroyTime);
    }

    void Update()
    {

    }
}
