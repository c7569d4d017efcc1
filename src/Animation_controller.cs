/*
 * Drives the character's Animator from static flags set by other scripts. Update acts on each flag
 * and then clears it, so each request runs once. Shot, End and wait are handled in that priority,
 * one per frame. Clear, the spin and Next_Stage are each checked on their own. End, wait and clear
 * calm the hair wind on Yuremono.YureWind. Wait and clear also disable HeadLookController and
 * start a short spin that ends facing 180 degrees. Next_Stage turns head look back on and faces 0
 * degrees.
 */
using System.Collections;
using UnityEngine;

public class Animation_controller : MonoBehaviour
{
    Animator animator;
    public static bool Animation_flag;
    public static bool Animation_flag_end;
    public static bool Animation_flag_clear;
    public static bool Animation_flag_wait;
    public static bool Next_Stage;
    bool rotate_model;
    Transform this_transform;
    float time;
    
    public GameObject This_Object;

    void Start()
    {
        //初期化
        animator = GetComponent<Animator>();
        // Statics outlive this object, so they are reset here; a flag another script set before
        // this Start runs is cleared.
        Animation_flag = false;
        Animation_flag_end = false;
        Animation_flag_clear = false;
        Animation_flag_wait = false;
        rotate_model = false;
        Next_Stage = false;
        this_transform = GetComponent<Transform>();

        time = 0;

    }

    // Update is called once per frame
    void Update()
    {
        // Because of the else-if chain, a pending End or wait waits one frame behind a Shot
        // request, since each branch clears its own flag.
        if (Animation_flag)
        {
            Debug.Log("Shot. :" + Time.time);
            animator.SetTrigger("Shot");
            Animation_flag = false;
        }
        else if (Animation_flag_end)
        {
            Debug.Log("End. :" + Time.time);
            animator.SetTrigger("End");
            Yuremono.YureWind.WindForceY = 0;
            Yuremono.YureWind.WindForceZ = 0;
            Yuremono.YureWind.strongWind = false;

            Animation_flag_end = false;

            // The face is reset to default only for gun types 1 and 3, and only on End; the wait
            // branch leaves the face as it is.
            if (Gun_Type.Gun_Type_Num == 1 || Gun_Type.Gun_Type_Num == 3)
            {
                This_Object.SendMessage("SetFace", "デフォルト");
            }
        }
        else if (Animation_flag_wait)
        {
            Debug.Log("End. :" + Time.time);
            animator.SetTrigger("End");
            Yuremono.YureWind.WindForceY = 0;
            Yuremono.YureWind.WindForceZ = 0;
            GetComponent<HeadLookController>().enabled = false;
            rotate_model = true;
            Yuremono.YureWind.strongWind = false;

            Animation_flag_wait = false;
        }

        if (Animation_flag_clear)
        {
            Debug.Log("Clear. :" + Time.time);

            Yuremono.YureWind.WindForceY = 0;
            Yuremono.YureWind.WindForceZ = 0;
            Yuremono.YureWind.strongWind = false;
            GetComponent<HeadLookController>().enabled = false;

            Animation_flag_clear = false;
            Move_Position.Move_flag = false;
            rotate_model = true;
            // The Clear trigger fires 0.1 s later, after the spin below has already started.
            StartCoroutine("Delay");
        }

        if (rotate_model)
        {
            time += Time.deltaTime;
            // The spin runs at 600 degrees per second, so 0.3 s covers about 180 degrees; the
            // final frame can overshoot (at 0.31 s it would be 186), so the angle is then snapped
            // to exactly 180.
            this_transform.eulerAngles = new Vector3(0, time * 600, 0);

            if (time >= 0.3f)
            {
                this_transform.eulerAngles = new Vector3(0, 180, 0);
                rotate_model = false;
                time = 0;
            }
        }

        if (Next_Stage)
        {
            GetComponent<HeadLookController>().enabled = true;
            this_transform.eulerAngles = new Vector3(0, 0, 0);

            Next_Stage = false;

        }
    }

    /// <summary>
    /// Each Face_change_ method sends its SetFace message only when Gun_Type_Num is 1; other gun
    /// types keep their current face.
    /// </summary>
    void Face_change_Smile()
    {
        if (Gun_Type.Gun_Type_Num == 1)
        {
            This_Object.SendMessage("SetFace", "笑顔");
        }
    }

    void Face_change_open_mouth()
    {
        if (Gun_Type.Gun_Type_Num == 1)
        {
            This_Object.SendMessage("SetFace", "催促");
        }
    }

    void Face_change_close_mouth()
    {
        if (Gun_Type.Gun_Type_Num == 1)
        {
            This_Object.SendMessage("SetFace", "口とじ");
        }
    }


    void Face_change_Default()
    {
        if (Gun_Type.Gun_Type_Num == 1)
        {
            This_Object.SendMessage("SetFace", "デフォルト");
        }
    }

    void Face_change_Pokan()
    {
        if (Gun_Type.Gun_Type_Num == 1)
        {
            This_Object.SendMessage("SetFace", "ぽかーん");
        }
    }

    private IEnumerator Delay()
    {
        yield return new WaitForSeconds(0.1f);
        animator.SetTrigger("Clear");
    }

}
