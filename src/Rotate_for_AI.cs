using UnityEngine;

public class Rotate_for_AI : MonoBehaviour
{
    public Transform AIM; //向く先のAIM
    public GameObject Reload; //リロード用ガン安全装置
    private Vector3 localpos; //ローカルポジション変更用
    /// <summary>
    /// Static, so every instance shares it; each instance lowers its own Reload object while it is
    /// set.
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
            // Offset from the position cached in Start, so a move of the Reload object made
            // elsewhere is overwritten every frame.
            Reload.transform.localPosition = new Vector3(localpos.x, localpos.y, localpos.z - 0.08f); //引数3つ
        }
  
        //リロードしてないときは通常のローカルポジション
        if (!Reloading)
        {
            Reload.transform.localPosition = new Vector3(localpos.x, localpos.y, localpos.z); //引数3つ
        }
         
    }
}
