/*
 * Shows the controls explanation canvas and pauses the game by setting Time.timeScale to 0, or
 * hides it and resumes with timeScale 1. The P key toggles between the two states. Btn_Clicked and
 * Back_Btn_Clicked open and close the canvas from the UI.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Explain_ShortCutKey : MonoBehaviour
{
    //操作説明の画像を参照
    [SerializeField] Canvas Explain_Image;

    public AudioSource SE;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //Pキーを押すと操作説明の画面が現れて、ゲームが一時停止する
        //もう一度Pキーを押すと操作説明の画面が消えて、ゲームが再開する
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Only exactly 0 and 1 are handled, so if timeScale holds any other value, P does
            // nothing.
            if (Time.timeScale == 0)
            {
                Explain_Image.enabled = false;

                SE.Play();

                Time.timeScale = 1;
            }
            else if (Time.timeScale == 1)
            {
                Explain_Image.enabled = true;

                SE.Play();

                Time.timeScale = 0;
            }
        }
    }

    //ゲーム画面の操作説明の画像を開くタイミングはこちら
    public void Btn_Clicked()
    {
        Explain_Image.enabled = true;
        SE.Play();

        Time.timeScale = 0;
    }
    //人の顔の画像をクリックしたら操作説明と画像を閉じる
    public void Back_Btn_Clicked()
    {
        Explain_Image.enabled = false;
        SE.Play();

        Time.timeScale = 1;
    }

}
