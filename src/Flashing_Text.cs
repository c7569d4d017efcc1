/*
 * Blinks this object's Text in dark grey while the gaze mouse is off, and hides it once when the
 * mouse turns on. Each cycle shows the text fully opaque, fades it starting at 0.5 s and restarts
 * after INTERVAL.
 */
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;

public class Flashing_Text : MonoBehaviour {     //アタッチするオブジェクトのスクリプトと名前を合わせること
    private float time;     //fadeInする時間をカウントしていくfloat
    private float fade_time;

    private float color_alfa;

    private const float INTERVAL = 2f;

    private bool one;
    /// <summary>
    /// Marks that the hidden state has been applied, so the branch for a running mouse runs once
    /// per switch to on.
    /// </summary>
    private bool only_one_through;

    private Text this_text;

    private bool sceneJudge;

    void Start () {

        sceneJudge = false;

        time = 0;     //経過時間を0にリセット
        this_text = GetComponent<Text>();

        color_alfa = 1f;

        one = false;
        only_one_through = false;
    }

    void Update () {

        if(sceneJudge == false){
            if (EyeCon_Controll.Gazemouse_is_running == false) {
                if (only_one_through == true) {
                    only_one_through = false;
                }

                // Cycle trace: opaque from 0 s, alpha falls by the frame time from 0.5 s and
                // reaches 0 near 1.5 s, stays hidden until time passes 2 s, then time resets to 0
                // with alpha 1.
                if (time <= INTERVAL) {
                    time += Time.deltaTime;
                } else if (time > INTERVAL) {
                    time = 0;
                    color_alfa = 1f;
                }
                // The one flag keeps the opaque color from being set again on every frame of the
                // first half second.
                if (time < 0.5f && one == false) {
                    this_text.color = new Color (0.2f, 0.2f, 0.2f, 1.0f);
                    one = true;
                } else if (time >= 0.5f && color_alfa > 0) {
                    color_alfa -= Time.deltaTime;
                    this_text.color = new Color (0.2f, 0.2f, 0.2f, color_alfa);
                    one = false;
                }
            } else if (EyeCon_Controll.Gazemouse_is_running == true && only_one_through == false) {
                this_text.color = new Color (0.2f, 0.2f, 0.2f, 0f);

                time = 0;
                color_alfa = 1f;
                one = false;
                only_one_through = true;
            }

        }
    }
}
