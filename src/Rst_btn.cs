/*
 * Restarts play when the pointer stays over this panel for one second, when R is pressed, or when
 * Rst_Btn is called. From ResultScene or Panel_Mode_ResultScene it loads MainScene; from any other
 * scene it reloads the active one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Rst_btn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private bool on_point_enter = false;
    /// <summary>
    /// Set to 1 after the first play and never reset here. The load call repeats each frame until
    /// the scene changes, but the dwell sound plays once.
    /// </summary>
    private int se_Play = 0;

    private float time = 0;
    public Slider slider;
    public AudioClip Select_Se;

    // Start is called before the first frame update
    void Start()
    {
        on_point_enter = false;
        time = 0;

        se_Play = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The slider shows the dwell time from before this frame's increment.
        slider.value = time;

        if (on_point_enter)
        {
            time += Time.deltaTime;
        }
        else if (!on_point_enter)
        {
            // Leaving the panel resets the dwell, so the second must be one continuous hover.
            time = 0;
        }

        //ポインターを1秒置いたら決定
        if (time >= 1)
        {

            if (se_Play == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(Select_Se);


                se_Play = 1;
            }

            // Result scenes return to MainScene; other scenes reload themselves.
            Scene scene = SceneManager.GetActiveScene();
            
            //リザルト画面からだったら
            if(scene.name == "ResultScene" || scene.name == "Panel_Mode_ResultScene")
            {
                SceneManager.LoadScene("MainScene");
            }
            else
            {
                SceneManager.LoadScene(scene.name);

            }

            


        }


        // Keyboard path with the same scene choice but no sound.
        if (Input.GetKeyDown(KeyCode.R))
        {
            Scene scene = SceneManager.GetActiveScene();

            //リザルト画面からだったら
            if (scene.name == "ResultScene" || scene.name == "Panel_Mode_ResultScene")
            {
                SceneManager.LoadScene("MainScene");

            }
            else
            {
                SceneManager.LoadScene(scene.name);

            }
        }

    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        on_point_enter = true;
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        on_point_enter = false;
    }

    //ボタンを押したらリスタート
    public void Rst_Btn()
    {
        // Button entry using the same scene choice, with no sound.
        Scene scene = SceneManager.GetActiveScene();

        if (scene.name == "ResultScene" || scene.name == "Panel_Mode_ResultScene")
        {
            SceneManager.LoadScene("MainScene");

        }
        else
        {
            SceneManager.LoadScene(scene.name);

        }
    }
}
