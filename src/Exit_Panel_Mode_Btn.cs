/*
 * Turns a pointer hover held for one second, or the E key, into a request to leave panel mode by
 * setting Game_Manager.Exit_Flag. The pointer handlers set on_point_enter, and Update grows time
 * while it is set. The select sound plays only the first time a hold completes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Exit_Panel_Mode_Btn : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler
{
    private bool on_point_enter;
    private float time;
    public Slider slider;

    public AudioSource Select_Se;
    private int se_Play;

    // Use this for initialization
    void Start()
    {
        se_Play = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // The slider shows last frame's time, because time is updated only after this line.
        slider.value = time;

        if (on_point_enter == true)
        {
            time += Time.deltaTime;
        }
        else if (on_point_enter == false)
        {
            time = 0;
        }

        if (time >= 1.0f)
        {
            if (se_Play == 0)
            {
                Select_Se.GetComponent<AudioSource>().Play();
                se_Play = 1;
            }

            // While the hover continues past one second, the flag is set again on every frame.
            Game_Manager.Exit_Flag = true;
            Debug.Log("Exit_Flag: " + Game_Manager.Exit_Flag);
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            Game_Manager.Exit_Flag = true;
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

    //元の画面に戻る処理
    public void Exit()
    {
        Game_Manager.Exit_Flag = true;
    }
}
