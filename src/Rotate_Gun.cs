using UnityEngine;


//回転して敵機の方向を向く
public class Rotate_Gun : MonoBehaviour
{

    public Transform AIM; //向く先のAIM
    public GameObject Reload; //リロード用ガン安全装置
    private Vector3 localpos; //ローカルポジション変更用
    /// <summary>
    /// Independent of Rotate_for_AI.Reloading; setting one does not move guns using the other.
    /// </summary>
    public static bool Reloading = false; //リロード 動作用フラグ

    // Start is called before the first frame update
    void Start()
    {
        localpos = Reload.transform.localPosition; //現在のローカルポジションを代入
        Reloading = false; //フラグ
    }

    // Update is called once per frame
    void Update()
    {
        
        transform.LookAt(AIM.transform); //AIMの位置に方向を向ける メソッド

        //リロード中は装置をz方向に下げる z方向に-0.08
        if (Reloading)
        {
            // Lowers the part 0.08 along local z from the Start position, which is restored as
            // soon as the flag clears.
            Reload.transform.localPosition = new Vector3(localpos.x, localpos.y, localpos.z - 0.08f); //引数3つ
        }

        //リロードしてないときは通常のローカルポジション
        if (!Reloading)
        {
            Reload.transform.localPosition = new Vector3(localpos.x, localpos.y, localpos.z); //引数3つ
        }
          
    }
    
}
