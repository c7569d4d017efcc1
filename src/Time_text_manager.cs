/*
 * Shows the time limit of each of five stages as text and saves changes with SaveGame. Start
 * caches the Text components and draws each label from DontDestroyObject, as "∞" when that stage's
 * Infinity_Num flag is 1 or as seconds when it is 0. Update compares cached copies of the five
 * times with the shared ones. When one has changed, it redraws that label, clears the infinity
 * flag and saves both the flag and the time. The public change and Back methods switch one label
 * between "∞" and seconds and save only the flag.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BayatGames.SaveGameFree;

public class Time_text_manager : MonoBehaviour
{
    /// <summary>
    /// Each stage object must carry a UnityEngine.UI Text component, which Start fetches once.
    /// </summary>
    public GameObject Stage_1;
    public GameObject Stage_2;
    public GameObject Stage_3;
    public GameObject Stage_4;
    public GameObject Stage_5;

    Text Stage_1_txt;
    Text Stage_2_txt;
    Text Stage_3_txt;
    Text Stage_4_txt;
    Text Stage_5_txt;

    /// <summary>
    /// These are the last stage times this component has shown; Update compares them with
    /// DontDestroyObject to detect changes.
    /// </summary>
    float stage_1_time;
    float stage_2_time;
    float stage_3_time;
    float stage_4_time;
    float stage_5_time;

    void Start()
    {
        Stage_1_txt = Stage_1.GetComponent<Text>();
        Stage_2_txt = Stage_2.GetComponent<Text>();
        Stage_3_txt = Stage_3.GetComponent<Text>();
        Stage_4_txt = Stage_4.GetComponent<Text>();
        Stage_5_txt = Stage_5.GetComponent<Text>();

        // A flag other than 0 or 1 matches neither branch and leaves the label's text as it was
        // set in the scene.
        if(DontDestroyObject.Infinity_Num_1 == 1)
        {
            Stage_1_txt.text = "∞";
        }
        else if(DontDestroyObject.Infinity_Num_1 == 0)
        {
            // N1 gives one decimal place with the current culture's group separators, so 350 shows
            // as 350.0s.
            Stage_1_txt.text = DontDestroyObject.Stage_1_Time.ToString("N1") + "s";
        }


        if (DontDestroyObject.Infinity_Num_2 == 1)
        {
            Stage_2_txt.text = "∞";
        }
        else if (DontDestroyObject.Infinity_Num_2 == 0)
        {
            Stage_2_txt.text = DontDestroyObject.Stage_2_Time.ToString("N1") + "s";
        }


        if (DontDestroyObject.Infinity_Num_3 == 1)
        {
            Stage_3_txt.text = "∞";
        }
        else if (DontDestroyObject.Infinity_Num_3 == 0)
        {
            Stage_3_txt.text = DontDestroyObject.Stage_3_Time.ToString("N1") + "s";
        }


        if (DontDestroyObject.Infinity_Num_4 == 1)
        {
            Stage_4_txt.text = "∞";
        }
        else if (DontDestroyObject.Infinity_Num_4 == 0)
        {
            Stage_4_txt.text = DontDestroyObject.Stage_4_Time.ToString("N1") + "s";
        }


        if (DontDestroyObject.Infinity_Num_5 == 1)
        {
            Stage_5_txt.text = "∞";
        }
        else if (DontDestroyObject.Infinity_Num_5 == 0)
        {
            Stage_5_txt.text = DontDestroyObject.Stage_5_Time.ToString("N1") + "s";
        }


        // The times are cached after the labels are drawn, so the first Update sees no change and
        // neither resets the infinity flags nor saves.
        stage_1_time = DontDestroyObject.Stage_1_Time;
        stage_2_time = DontDestroyObject.Stage_2_Time;
        stage_3_time = DontDestroyObject.Stage_3_Time;
        stage_4_time = DontDestroyObject.Stage_4_Time;
        stage_5_time = DontDestroyObject.Stage_5_Time;
    }

   
    void Update()
    {
        // The else if chain handles at most one changed stage per frame; a second changed stage is
        // picked up on a later frame.
        if (stage_1_time != DontDestroyObject.Stage_1_Time)
        {            
            Stage_1_txt.text = DontDestroyObject.Stage_1_Time.ToString("N1") + "s";

            stage_1_time = DontDestroyObject.Stage_1_Time;

            // Any time change takes the stage out of infinity mode, so the label and the saved
            // flag both agree with the seconds shown.
            DontDestroyObject.Infinity_Num_1 = 0;
            // The flag and the time are each saved under their own key from DontDestroyObject.
            SaveGame.Save(DontDestroyObject.Key_Infinity_Num_1, DontDestroyObject.Infinity_Num_1);
            SaveGame.Save(DontDestroyObject.Key_Stage_1, DontDestroyObject.Stage_1_Time);
        }

        else if (stage_2_time != DontDestroyObject.Stage_2_Time)
        {            
            Stage_2_txt.text = DontDestroyObject.Stage_2_Time.ToString("N1") + "s";

            stage_2_time = DontDestroyObject.Stage_2_Time;

            DontDestroyObject.Infinity_Num_2 = 0;
            SaveGame.Save(DontDestroyObject.Key_Infinity_Num_2, DontDestroyObject.Infinity_Num_2);
            SaveGame.Save(DontDestroyObject.Key_Stage_2, DontDestroyObject.Stage_2_Time);
        }

        else if (stage_3_time != DontDestroyObject.Stage_3_Time)
        {
            Stage_3_txt.text = DontDestroyObject.Stage_3_Time.ToString("N1") + "s";

            stage_3_time = DontDestroyObject.Stage_3_Time;

            DontDestroyObject.Infinity_Num_3 = 0;
            SaveGame.Save(DontDestroyObject.Key_Infinity_Num_3, DontDestroyObject.Infinity_Num_3);
            SaveGame.Save(DontDestroyObject.Key_Stage_3, DontDestroyObject.Stage_3_Time);
        }   

        else if (stage_4_time != DontDestroyObject.Stage_4_Time)
        {
            Stage_4_txt.text = DontDestroyObject.Stage_4_Time.ToString("N1") + "s";

            stage_4_time = DontDestroyObject.Stage_4_Time;

            DontDestroyObject.Infinity_Num_4 = 0;
            SaveGame.Save(DontDestroyObject.Key_Infinity_Num_4, DontDestroyObject.Infinity_Num_4);
            SaveGame.Save(DontDestroyObject.Key_Stage_4, DontDestroyObject.Stage_4_Time);
        }

        else if (stage_5_time != DontDestroyObject.Stage_5_Time)
        {
            Stage_5_txt.text = DontDestroyObject.Stage_5_Time.ToString("N1") + "s";

            stage_5_time = DontDestroyObject.Stage_5_Time;

            DontDestroyObject.Infinity_Num_5 = 0;
            SaveGame.Save(DontDestroyObject.Key_Infinity_Num_5, DontDestroyObject.Infinity_Num_5);
            SaveGame.Save(DontDestroyObject.Key_Stage_5, DontDestroyObject.Stage_5_Time);
        }
    }

    /// <summary>
    /// Switches stage 1 to unlimited time. Only the flag is saved, and Stage_1_Time is not written,
    /// so the cached stage_1_time still matches and Update does not undo this.
    /// </summary>
    public void Stage_1_text_change()
    {
        Stage_1_txt.text = "∞";
        DontDestroyObject.Infinity_Num_1 = 1;

        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_1, DontDestroyObject.Infinity_Num_1);
    }

    /// <summary>
    /// If Stage_2_Time changes later, Update replaces this ∞ with seconds and resets the flag to 0.
    /// </summary>
    public void Stage_2_text_change()
    {
        Stage_2_txt.text = "∞";
        DontDestroyObject.Infinity_Num_2 = 1;

        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_2, DontDestroyObject.Infinity_Num_2);
    }

    public void Stage_3_text_change()
    {
        Stage_3_txt.text = "∞";
        DontDestroyObject.Infinity_Num_3 = 1;

        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_3, DontDestroyObject.Infinity_Num_3);
    }

    public void Stage_4_text_change()
    {
        Stage_4_txt.text = "∞";
        DontDestroyObject.Infinity_Num_4 = 1;

        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_4, DontDestroyObject.Infinity_Num_4);
    }

    public void Stage_5_text_change()
    {
        Stage_5_txt.text = "∞";
        DontDestroyObject.Infinity_Num_5 = 1;

        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_5, DontDestroyObject.Infinity_Num_5);
    }

    /// <summary>
    /// Returns the stage to its timed limit: shows the seconds and clears and saves the infinity flag.
    /// </summary>
    public void Stage_1_text_Back()
    {
        Stage_1_txt.text = DontDestroyObject.Stage_1_Time.ToString("N1") + "s";
        DontDestroyObject.Infinity_Num_1 = 0;
        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_1, DontDestroyObject.Infinity_Num_1);
    }

    /// <summary>
    /// Restores the seconds label for stage 2 without writing Stage_2_Time, so Update sees no
    /// change and saves nothing further.
    /// </summary>
    public void Stage_2_text_Back()
    {
        Stage_2_txt.text = DontDestroyObject.Stage_2_Time.ToString("N1") + "s";      
        DontDestroyObject.Infinity_Num_2 = 0;
        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_2, DontDestroyObject.Infinity_Num_2);
    }

    public void Stage_3_text_Back()
    {
        Stage_3_txt.text = DontDestroyObject.Stage_3_Time.ToString("N1") + "s";
        DontDestroyObject.Infinity_Num_3 = 0;
        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_3, DontDestroyObject.Infinity_Num_3);
    }

    public void Stage_4_text_Back()
    {
        Stage_4_txt.text = DontDestroyObject.Stage_4_Time.ToString("N1") + "s";
        DontDestroyObject.Infinity_Num_4 = 0;
        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_4, DontDestroyObject.Infinity_Num_4);
    }

    /// <summary>
    /// Shows the shared Stage_5_Time rather than the cached stage_5_time; Update sets the two equal
    /// after each change.
    /// </summary>
    public void Stage_5_text_Back()
    {
        Stage_5_txt.text = DontDestroyObject.Stage_5_Time.ToString("N1") + "s";
        DontDestroyObject.Infinity_Num_5 = 0;
        SaveGame.Save(DontDestroyObject.Key_Infinity_Num_5, DontDestroyObject.Infinity_Num_5);
    }
}
