using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hovering for one second fills the slider gauge and counts as a click, allowing selection without
/// clicking.
/// </summary>
public class Button_Scene_Transition : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    [SerializeField] private string ToSceneName;//シーン遷移するシーン名を入力
    bool on_point_enter;//カーソル判定を取るためのboolean型の変数を用意
    float time;//時間判定を行うための変数を用意

    public Slider slider;//スライダー(ゲージ)を用意

    public AudioClip Select_Se;//ボタンが押される時のSE再生用

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //カウンタ変数(time)の値をスライダーの値に入れ込む
        slider.value = time;

        //カーソルがあたっている間
        if (on_point_enter)
        {
            //時間経過ごとにtimeの値を増加させる
            time += Time.deltaTime;
        }
        //カーソルがあたっていない場合
        else if (!on_point_enter)
        {
            //スライダーの値および時間経過による変数の値を０で初期化する
            time = 0;
        }

        //時間経過による変数(time)の値が１以上なら
        if (time >= 1)
        {
            //ボタンを押した処理として認識させる
            GetComponent<Button>().onClick.Invoke();
            //一度押したら時間を戻し、毎フレーム押し続けないようにする
            time = 0;
        }
    }

    /// <summary>
    /// カーソルが載った時用の関数
    /// </summary>
    /// <param name="eventData">押された際の情報の格納</param>
    public void OnPointerEnter(PointerEventData eventData)
    {
        //カーソルがボタンにあたっているか
        on_point_enter = true;
    }

    /// <summary>
    /// カーソルが離れた時用の関数
    /// </summary>
    /// <param name="eventData">押された際の情報の格納</param>
    public void OnPointerExit(PointerEventData eventData)
    {
        //カーソルがボタンから離れたら判定消去
        on_point_enter = false;
    }

    /// <summary>
    /// シーン遷移を処理する関数
    /// </summary>
    public void Load_Scene()
    {
        // The sound is started before LoadScene, so it may be cut off when this scene unloads.
        GetComponent<AudioSource>().PlayOneShot(Select_Se);
        //各種シーン遷移の処理
        SceneManager.LoadScene(ToSceneName);
    }
}
