/*
 * Switches between the main view and a zoomed credits view. Credit_Available swaps to the credit
 * camera and canvas, sets the camera Animator's "Zoom" to true and shows the back button.
 * Back_Btn_Clicked restores the main camera and canvas, clears "Zoom" and hides the button. Both
 * play the select sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Credit_Btn : MonoBehaviour
{
    public GameObject Credit_Image;//作者のクレジット（アイコンなど）

    //アップで一定のシーンを表示するためのボタン
    public GameObject Back_Btn;
    //アップ用のカメラを入れる
    public GameObject CreditCamera;
    //メインカメラを入れる
    public GameObject MainCamera;
    //メイン画面で表示していたCanvasを入れる
    public GameObject MainCanvas;
    //クレジット用のCanvasを入れる
    public GameObject CreditCanvas;
    //ボタンを押した時のSE
    public AudioSource Select_SE;

    private void Awake()
    {
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Credit_Available()
    {
        //アップの画面と押した時の音声、生成
        MainCamera.SetActive(false);
        CreditCamera.SetActive(true);

        //キャンバスの更新
        MainCanvas.SetActive(false);
        CreditCanvas.SetActive(true);

        //カメラのズーム
        CreditCamera.GetComponent<Animator>().SetBool("Zoom", true);

        // Back_Btn_Clicked hides this button again, so it is shown only while the credits view is
        // up.
        Back_Btn.SetActive(true);

        Select_SE.GetComponent<AudioSource>().Play();
    }

    public void Back_Btn_Clicked()
    {
        //アップの画面とメインの画面切り替え
        CreditCamera.SetActive(false);
        MainCamera.SetActive(true);

        MainCanvas.SetActive(true);
        CreditCanvas.SetActive(false);
        CreditCamera.GetComponent<Animator>().SetBool("Zoom", false);
        Back_Btn.SetActive(false);
        Select_SE.GetComponent<AudioSource>().Play();
    }
}
