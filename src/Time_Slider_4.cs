/*
 * Holds the stage 4 time slider to multiples of ten and keeps it equal to
 * DontDestroyObject.Stage_4_Time. Update reads the shared value into the slider every frame.
 * Slider_Value_Change writes the rounded slider value back and restores the arrow button images,
 * so a change made on either side reaches the other. Start must cache the Slider before either
 * method runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Time_Slider_4 : MonoBehaviour
{
    Slider slider;
    bool up_scale;
    bool down_scale;


    public GameObject Up_Btn;
    public GameObject Down_Btn;
   
    void Start()
    {
        up_scale = false;
        down_scale = false;

        slider = GetComponent<Slider>();
    }

    
    void Update()
    {
        // The comparison means the slider is only written when it differs from the shared time.
        if (slider.value != DontDestroyObject.Stage_4_Time)
        {
            slider.value = DontDestroyObject.Stage_4_Time;
        }
    }

    public void Slider_Value_Change()
    {
        // For example, 15 gives 1 ten and 5 ones, which
        // rounds up to 20, while 14 rounds down to 10.
        int tens = (int)slider.value / 10;
        int ones = (int)slider.value - tens * 10;


        if (Down_Btn.GetComponent<Image>().color == new Color(1, 1, 1, 0))
        {
            Down_Btn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }

        else if (Up_Btn.GetComponent<Image>().color == new Color(1, 1, 1, 0))
        {
            Up_Btn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
        }


        if (ones / 5 == 1)
        {
            // For 15, tens is 1, so this gives 20, the low end that the check below looks for.
            slider.value = tens * 10 + 10;
            DontDestroyObject.Stage_4_Time = slider.value;

            if (slider.value == 20 || slider.value == 590)
            {
                Down_Btn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Time_Change_Btn.stage_4_color_down = false;
            }

            up_scale = true;
            down_scale = false;
        }

        else if (ones / 5 == 0)
        {            
            // For 14 this gives 10, which is neither 20 nor 590, so no button flag is cleared.
            slider.value = tens * 10;
            DontDestroyObject.Stage_4_Time = slider.value;

            if (slider.value == 20 || slider.value == 590)
            {
                Up_Btn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Time_Change_Btn.stage_4_color_up = false;
            }

            up_scale = false;
            down_scale = true;
        }
    }
}
