/*
 * Quits the application when the pointer hovers over the button for one second, when E is pressed,
 * or when Exit is called. Update accumulates hover time into the slider and resets it when the
 * pointer leaves. Each path queues the select sound just before Application.Quit, which has no
 * effect in the editor.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Exit_btn : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    private bool on_point_enter;
    private float time;
    public Slider slider;

    public AudioClip Select_Se;

    private int se_Play;
   
    // Use this for initialization
    void Start()
    {
        se_Play = 0;
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = time;

        if(on_point_enter == true)
        {
            time += Time.deltaTime;
        }
        else if(on_point_enter == false)
        {
            time = 0;
        }

        if (time >= 1.0f)
        {
            if (se_Play == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(Select_Se);
                // se_Play stops the sound being queued again on each later frame while the
                // application keeps running after Quit.
                se_Play = 1;
            }

            Application.Quit();
        }

        //Eキーでも閉じる
        if(Input.GetKeyDown(KeyCode.E))
        {
            // 終了するためのメソッド
            GetComponent<AudioSource>().PlayOneShot(Select_Se);
            Application.Quit();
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

    //ゲームを終了させる処理
    public void Exit()
    {
        GetComponent<AudioSource>().PlayOneShot(Select_Se);

        // 終了するためのメソッド
        Application.Quit();
    }
}
