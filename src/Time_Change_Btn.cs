/*
 * Handles down and up buttons that change five per-stage times held as statics on
 * DontDestroyObject, in steps of 10 between 10 and 600. A press inside the range only changes the
 * time. A press at a limit leaves the time alone, calls that stage's text change on the
 * Time_text_manager, fades the pressed button and sets its flag. Pressing the opposite button of
 * the same stage restores the faded one. Start clears all ten flags, then fades the buttons whose
 * times already sit at a limit.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.EventSystems;

public class Time_Change_Btn : MonoBehaviour
{
    private Color color;
    public GameObject Time_text;
    private Time_text_manager time_text_manager;
    /// <summary>
    /// Each flag is true while that stage's button is faded at a limit. Because the flags are
    /// static, every instance of this component shares them, which lets the script on one button
    /// restore its partner.
    /// </summary>
    public static bool stage_1_color_down;
    public static bool stage_1_color_up;
    public static bool stage_2_color_down;
    public static bool stage_2_color_up;
    public static bool stage_3_color_down;
    public static bool stage_3_color_up;
    public static bool stage_4_color_down;
    public static bool stage_4_color_up;
    public static bool stage_5_color_down;
    public static bool stage_5_color_up;
    /// <summary>
    /// Partner references, used to restore full alpha on the opposite button and, in Start, to fade
    /// a button already at its limit.
    /// </summary>
    public GameObject Stage_1_Down_Btn;
    public GameObject Stage_1_Up_Btn;
    public GameObject Stage_2_Down_Btn;
    public GameObject Stage_2_Up_Btn;
    public GameObject Stage_3_Down_Btn;
    public GameObject Stage_3_Up_Btn;
    public GameObject Stage_4_Down_Btn;
    public GameObject Stage_4_Up_Btn;
    public GameObject Stage_5_Down_Btn;
    public GameObject Stage_5_Up_Btn;
    public AudioClip SE;
    public Slider slider;

    // Start is called before the first frame update
    void Start()
    {
        // Looked up by type, so the first Time_text_manager in the scene is used; without one,
        // presses at a limit fail on a null reference.
        time_text_manager = FindObjectOfType<Time_text_manager>();
        
        // Static fields outlive a scene load, so the flags are cleared before being rebuilt from
        // the stored times.
        stage_1_color_down = false;
        stage_2_color_down = false;
        stage_3_color_down = false;
        stage_4_color_down = false;
        stage_5_color_down = false;
        stage_1_color_up = false;
        stage_2_color_up = false;
        stage_3_color_up = false;
        stage_4_color_up = false;
        stage_5_color_up = false;

        if(DontDestroyObject.Stage_1_Time == 10){ Stage_1_Down_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); stage_1_color_down = true; }
        // The up button starts faded only when the time is 600 and Infinity_Num_1 is 1; at 600
        // with any other value it stays visible.
        if(DontDestroyObject.Stage_1_Time == 600 && DontDestroyObject.Infinity_Num_1 == 1){ Stage_1_Up_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); stage_1_color_up = true; }

        // Stages 2 to 5 repeat the stage 1 checks; 255f/255f is 1, so the color is the same
        // transparent white.
        if(DontDestroyObject.Stage_2_Time == 10){ Stage_2_Down_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_2_color_down = true; }
        if(DontDestroyObject.Stage_2_Time == 600 && DontDestroyObject.Infinity_Num_2 == 1){ Stage_2_Up_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_2_color_up = true; }
        
        if(DontDestroyObject.Stage_3_Time == 10){ Stage_3_Down_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_3_color_down = true; }
        if(DontDestroyObject.Stage_3_Time == 600 && DontDestroyObject.Infinity_Num_3 == 1){ Stage_3_Up_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_3_color_up = true; }
        
        if(DontDestroyObject.Stage_4_Time == 10){ Stage_4_Down_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_4_color_down = true; }
        if(DontDestroyObject.Stage_4_Time == 600 && DontDestroyObject.Infinity_Num_4 == 1){ Stage_4_Up_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_4_color_up = true; }
        
        if(DontDestroyObject.Stage_5_Time == 10){ Stage_5_Down_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_5_color_down = true; }
        if(DontDestroyObject.Stage_5_Time == 600 && DontDestroyObject.Infinity_Num_5 == 1){ Stage_5_Up_Btn.GetComponent<Image>().color = new Color( (255f/255f), (255f/255f), (255f/255f), 0.0f); stage_5_color_up = true; }
    }

    // Update is called once per frame
    void Update()
    {

    }
    //以下stage各のボタン
    public void Stage_1_Down()
    {
        // Needs an AudioSource and an Image on this same GameObject; the fade below targets this
        // object's own Image, so this handler belongs on the stage's down button.
        GetComponent<AudioSource>().PlayOneShot(SE);
        // A down press moves away from the upper limit, so a faded up button gets full alpha back
        // and its flag is cleared.
        if(stage_1_color_up == true){ Stage_1_Up_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_1_color_up = false; }
        // Example: 30 becomes 20, then 10 with the button still visible; a third press finds
        // exactly 10, keeps it and takes the else branch. The exact comparison depends on the
        // times staying whole multiples of 10.
        if(DontDestroyObject.Stage_1_Time > 10.0f)
        {
            DontDestroyObject.Stage_1_Time -= 10.0f; 
        }
        else if(DontDestroyObject.Stage_1_Time == 10.0f)
        {
            // Runs on every press at the limit, not only the first.
            time_text_manager.Stage_1_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_1_color_down = true;
        }
    }

    public void Stage_1_Up()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_1_color_down == true){ Stage_1_Down_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_1_color_down = false; }
        // Mirror of Stage_1_Down: 590 becomes 600 and the button stays visible; a press at exactly
        // 600 calls the text change and fades this button, and the time never passes 600 here.
        if(DontDestroyObject.Stage_1_Time < 600.0f)
        { 
            DontDestroyObject.Stage_1_Time += 10.0f;
        }
        else if(DontDestroyObject.Stage_1_Time == 600.0f)
        {
            time_text_manager.Stage_1_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_1_color_up = true;
        }
    }

    /// <summary>
    /// Same steps as Stage_1_Down, using stage 2's time, flags and buttons.
    /// </summary>
    public void Stage_2_Down()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_2_color_up == true){ Stage_2_Up_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_2_color_up = false;}
        if(DontDestroyObject.Stage_2_Time > 10.0f)
        { 
            DontDestroyObject.Stage_2_Time -= 10.0f; 
        }
        else if(DontDestroyObject.Stage_2_Time == 10.0f)
        {
            time_text_manager.Stage_2_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_2_color_down = true;
        }
    }

    public void Stage_2_Up()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_2_color_down == true){ Stage_2_Down_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_2_color_down = false; }
        if(DontDestroyObject.Stage_2_Time < 600.0f)
        { 
            DontDestroyObject.Stage_2_Time += 10.0f; 
        }
        else if(DontDestroyObject.Stage_2_Time == 600.0f)
        {
            time_text_manager.Stage_2_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_2_color_up = true;
        }
    }

    /// <summary>
    /// Same steps as Stage_1_Down, using stage 3's time, flags and buttons.
    /// </summary>
    public void Stage_3_Down()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_3_color_up == true){ Stage_3_Up_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_3_color_up = false;}
        if(DontDestroyObject.Stage_3_Time > 10.0f)
        {
            DontDestroyObject.Stage_3_Time -= 10.0f; 
        }
        else if(DontDestroyObject.Stage_3_Time == 10.0f)
        {
            time_text_manager.Stage_3_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_3_color_down = true;
        }
    }
    
    public void Stage_3_Up()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_3_color_down == true){ Stage_3_Down_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_3_color_down = false; }
        if(DontDestroyObject.Stage_3_Time < 600.0f)
        { 
            DontDestroyObject.Stage_3_Time += 10.0f; 
        }
        else if(DontDestroyObject.Stage_3_Time == 600.0f)
        {
            time_text_manager.Stage_3_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_3_color_up = true;
        }
    }

    /// <summary>
    /// Same steps as Stage_1_Down, using stage 4's time, flags and buttons.
    /// </summary>
    public void Stage_4_Down()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_4_color_up == true){ Stage_4_Up_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_4_color_up = false;}
        if(DontDestroyObject.Stage_4_Time > 10.0f)
        {
            DontDestroyObject.Stage_4_Time -= 10.0f; 
        }
        else if(DontDestroyObject.Stage_4_Time == 10.0f)
        {
            time_text_manager.Stage_4_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_4_color_down = true;
        }
        
    }
    
    public void Stage_4_Up()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_4_color_down == true){ Stage_4_Down_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_4_color_down = false; }
        if(DontDestroyObject.Stage_4_Time < 600.0f)
        { 
            DontDestroyObject.Stage_4_Time += 10.0f; 
        }
        else if(DontDestroyObject.Stage_4_Time == 600.0f)
        {
            time_text_manager.Stage_4_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_4_color_up = true;
        }
    }

    /// <summary>
    /// Same steps as Stage_1_Down, using stage 5's time, flags and buttons.
    /// </summary>
    public void Stage_5_Down()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_5_color_up == true){ Stage_5_Up_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_5_color_up = false;}
        if(DontDestroyObject.Stage_5_Time > 10.0f)
        {
            DontDestroyObject.Stage_5_Time -= 10.0f; 
        }
        else if(DontDestroyObject.Stage_5_Time == 10.0f)
        {
            time_text_manager.Stage_5_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_5_color_down = true;
        }
    }
    
    /// <summary>
    /// Last of the ten handlers, the same as Stage_1_Up for stage 5. A change to the step or limits
    /// must be repeated in all ten methods and in Start.
    /// </summary>
    public void Stage_5_Up()
    {
        GetComponent<AudioSource>().PlayOneShot(SE);
        if(stage_5_color_down == true){ Stage_5_Down_Btn.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1.0f); stage_5_color_down = false; }
        if(DontDestroyObject.Stage_5_Time < 600.0f)
        { 
            DontDestroyObject.Stage_5_Time += 10.0f; 
        }
        else if(DontDestroyObject.Stage_5_Time == 600.0f)
        {
            time_text_manager.Stage_5_text_change();
            GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.0f); 
            stage_5_color_up = true;
        }
    }
}
