using UnityEngine;
using UnityEngine.UI;

public class Destroy_Text : MonoBehaviour
{
    //ステージ中はこれがTrue
    //画面の中央に的中率を表示するためのもの
    //Trueの間は表示して、Falseの間は非表示
    //Falsの間はテキストを非表示にして[少しの間だけ]オブジェクトをアクティブ させて的中率を表示する

    private int count_flag;

    private int false_count;
    private int true_count;
    // Start is called before the first frame update
    void Start()
    {
        count_flag = 0;
        false_count = 0;
        true_count = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // count_flag alternates between the two branches, so each one fires only once per change
        // of Shot_Down_txt_Flag instead of every frame. Only the Text is hidden, so this object
        // stays active and its Update can show the text again.
        if(Game_Manager.Shot_Down_txt_Flag == false && false_count == count_flag)
        {
            GetComponent<Text>().enabled = false;
            count_flag++;
            true_count = count_flag;

        }

        // Entered only after the hide branch has run, since true_count is set there.
        if(Game_Manager.Shot_Down_txt_Flag == true && true_count == count_flag)
        {
            GetComponent<Text>().enabled = true;
            count_flag++;
            false_count = count_flag;


        }
    }
}
