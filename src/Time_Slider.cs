/*
 * Keeps the stage 1 time slider in step with the shared DontDestroyObject.Stage_1_Time and snaps
 * user changes to multiples of ten. Update pulls the shared value into the slider every frame.
 * Slider_Value_Change rounds the slider, writes the result back to the shared field and makes the
 * arrow button images visible again. Both methods rely on the Slider cached in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Time_Slider : MonoBehaviour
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
        if (slider.value != DontDestroyObject.Stage_1_Time)
        {
            slider.value = DontDestroyObject.Stage_1_Time;
        }
    }
    public void Slider_Value_Change()
    {
        // For example, 347 gives 34 tens and 7 ones, which
        // rounds up to 350, while 343 rounds down to 340.
        int tens = (int)slider.value / 10;
        // Subtracting the tens leaves the last digit, 0 to 9 for a non-negative value, so ones / 5
        // is 0 or 1 and exactly one branch below runs.
        int ones = (int)slider.value - tens * 10;


        // A button image that matches fully transparent white is made opaque again. Because of the
        // else if, at most one of the two buttons is restored per call.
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
            slider.value = tens * 10 + 10;
            DontDestroyObject.Stage_1_Time = slider.value;

            if (slider.value == 20)
            {
                Down_Btn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Time_Change_Btn.stage_1_color_down = false;
            }

            up_scale = true;
            down_scale = false;
        }

        else if (ones / 5 == 0)
        {            
            slider.value = tens * 10;
            DontDestroyObject.Stage_1_Time = slider.value;

            if (slider.value == 590)
            {
                Up_Btn.GetComponent<Image>().color = new Color(1, 1, 1, 1);
                Time_Change_Btn.stage_1_color_up = false;
            }

            up_scale = false;
            down_scale = true;
        }
    }

}
