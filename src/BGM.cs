using UnityEngine;

public class BGM : MonoBehaviour
{
    private AudioSource this_BGM;

    // Start is called before the first frame update
    void Start()
    {
        //BGMの元音源を取得
        this_BGM = GetComponent<AudioSource>();

        //BGM用のスクリプトがOn状態の時
        if (Title_Manager.BGM_Play) this_BGM.Play();

        //BGM用のスクリプトがOff状態の時
        else if (!Title_Manager.BGM_Play) this_BGM.Stop();
    }

    // Update is called once per frame
    void Update()
    {
        //Offボタンが押された時
        if (Title_Manager.BGM_Changed)
        {
            //Onになった時BGMスタート
            if (Title_Manager.BGM_Play) this_BGM.Play();
            //Offになったら中断
            else if (!Title_Manager.BGM_Play) this_BGM.Stop();
            Title_Manager.BGM_Changed = false;
        }
    }
}
