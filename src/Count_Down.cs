/*
 * Shows a 3, 2, 1, start countdown on a Text while the static Set_Active flag is on. It is timed
 * from 5 s: the first 2 s are blank, then each second advances one step. C_Flag holds the current
 * step so each branch runs once. The steps play the countdown sound, start the Shot animation on
 * 2, and set the beam flags on start. One second after start, it clears everything, turns itself
 * off and calls GazeView.StartMethod.
 */
using UnityEngine;
using UnityEngine.UI;

public class Count_Down : MonoBehaviour
{
    float time;
    float count_down;
    public AudioClip Count_down;
    bool Count_shot;
    public static bool Set_Active;

    public static int C_Flag;
    Text count_text;

    void Start()
    {
        time = 0;
        count_down = 0;
        Count_shot = false;
        Set_Active = true;
        count_text = GetComponent<Text>();
        C_Flag = 0;

    }

    void Update()
    {
        if (Set_Active == true)
        {
            time += Time.deltaTime;
            count_down = 5 - time;

            if (count_down > 3)
            {
                count_text.text = "";
            }
            else if (count_down > 2 && count_down <= 3 && C_Flag == 0)
            {
                if (Count_shot == false)
                {
                    GetComponent<AudioSource>().PlayOneShot(Count_down);
                    Count_shot = true;
                }
                count_text.text = "3";
                C_Flag = 1;
            }
            else if (count_down > 1 && count_down <= 2 && C_Flag == 1)
            {
                count_text.text = "2";
                Animation_controller.Animation_flag = true;
                C_Flag = 2;
            }
            else if (count_down > 0 && count_down <= 1 && C_Flag == 2)
            {
                count_text.text = "1";
                C_Flag = 3;
            }
            else if (count_down > -1 && count_down <= 0 && C_Flag == 3)
            {
                count_text.text = "start!";
                Bullet_Set.count_true = true;
                Bullet_Set.Shot_Beam_flag = true;
                Game_Manager.Shot_Down_txt_Flag = false;
                C_Flag = 4;
            }
            else if (count_down <= -1)
            {
                // Everything returns to its start state, so setting Set_Active again replays the
                // countdown from the blank phase.
                Set_Active = false;
                time = 0;
                count_down = 5;
                Count_shot = false;
                count_text.text = "";
                C_Flag = 0;
                // This throws if no GazeView is active in the scene.
                FindObjectOfType<GazeView>().StartMethod();               
            }
        }

    }
}
