/*
 * Returns to TitleScene when the pointer rests on this element for one second, when T is pressed,
 * or when TitleScene is called. While the pointer hovers, time grows by the frame time and the
 * slider shows it. Leaving resets time to zero.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Title_btn : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler
{
    private bool on_point_enter;
    private float time;

    public Slider slider;

    public AudioClip Select_Se;
    private int se_Play;
    void Start()
    {
        on_point_enter = false;
        time = 0;
        se_Play = 0;
    }

    void Update()
    {
        // The slider is set before time advances, so it shows the previous frame's value.
        slider.value = time;
        if (on_point_enter) { time += Time.deltaTime; }
        else if (on_point_enter == false)
        {
            time = 0;
        }

        if (time >= 1)
        {
            // se_Play limits the sound to one play while time stays at or above 1 in the frames
            // before the scene switch.
            if(se_Play == 0)
            {
                GetComponent<AudioSource>().PlayOneShot(Select_Se);
                se_Play = 1;
            }

            SceneManager.LoadScene("TitleScene");
        }

        if (Input.GetKeyDown(KeyCode.T))
        {
            GetComponent<AudioSource>().PlayOneShot(Select_Se);
            SceneManager.LoadScene("TitleScene");
        } //デバック用
    }

    /// <summary>
    /// ポインターが対象領域に入った時に呼び出す
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
        on_point_enter = true;
    }

    /// <summary>
    /// ポインターが対象領域から出た時に呼び出す
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        on_point_enter = false;
    }

    public void TitleScene()
    {
        GetComponent<AudioSource>().PlayOneShot(Select_Se);
        SceneManager.LoadScene("TitleScene");
    }
}
