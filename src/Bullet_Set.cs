/*
 * Runs the beam weapon from static flags shared with other scripts. While Shot_Beam_flag is on, it
 * sets strong hair wind once and shows particles. It also drains Shot_Beam_time in Limited mode or
 * loops the sound in Infinity mode, and sends "9" through VibemanState. It spawns the wave and
 * beam on the first frame and copies this object's BeamParam to the live beam each frame. When the
 * flag drops, it requests the wait pose, ends the beam and empties the ammo once. Draining the
 * time to zero turns the flag off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Bullet_Set : MonoBehaviour
{
    public GameObject Bullet;
    public static int bullet_num;
    public Slider slider;
    public static bool count_true;
    public static bool Shot_Beam;
    public static bool Shot_Beam_flag;
    public AudioClip Beam_SE;
    public GameObject Shot2;
    public GameObject Wave;
    GameObject NowShot;
    public static float Shot_Beam_time;
    public static bool need_reload;
    private bool animation_end;
    private int hair_flag;
    AudioSource thisAudio;
    float loopStartPoint;
    float loopEndPoint;

    void Start()
    {
        bullet_num = 160;
        count_true = false;
        NowShot = null;
        Shot_Beam = false;
        Shot_Beam_time = 5.0f;
        need_reload = false;
        Shot_Beam_flag = false;
        animation_end = true;
        hair_flag = 0;

        loopStartPoint = 1.0f;
        loopEndPoint = 4.0f;
        thisAudio = GetComponent<AudioSource>();
        if (BulletBtn.BulletMode == "Infinity")
        {
            thisAudio.loop = true;
        }
    }

    void Update()
    {
        // The slider shows the remaining beam time, which starts at 5.
        slider.value = Shot_Beam_time;

        if (Shot_Beam_flag)
        {
            // hair_flag makes the wind change run once per firing; it returns to 0 when the stop
            // is handled below.
            if(hair_flag == 0)
            {
                Yuremono.YureWind.WindForceY = 2.0f;
                Yuremono.YureWind.WindForceZ = 0.3f;
                Yuremono.YureWind.strongWind = true;
                hair_flag = 1;
            }

            animation_end = false;
            Play_Particle.Particle_enabled = true;

            if (BulletBtn.BulletMode == "Limited")
            { 
                Shot_Beam_time -= Time.deltaTime;
            }
            else if(BulletBtn.BulletMode == "Infinity")
            {
                // The clip loops from Start, and here it is pulled back from 4 s to 1 s, so that
                // stretch repeats. The countdown never runs in this mode, so only a cleared
                // Shot_Beam_flag stops the beam.
                if (thisAudio.time >= loopEndPoint)
                {
                    thisAudio.time = loopStartPoint;
                }
            }
            VibemanState.Write_Messeage("9");

            // Shot_Beam records that the beam exists, so the wave and beam are spawned only on the
            // first firing frame.
            if (!Shot_Beam)
            {
                Recoil_Motion.Recoil_enabled = true;

                thisAudio.Play();
                GameObject CurBeam = Instantiate(     //弾を作ってる
                Wave, transform.position, transform.rotation);

                CurBeam.transform.Rotate(Vector3.left, 90);
                CurBeam.GetComponent<BeamWave>().col = GetComponent<BeamParam>().BeamColor;


                NowShot = Instantiate(     //弾を作ってる
                Shot2, transform.position, transform.rotation);
                need_reload = false;
                Shot_Beam = true;
            }
            BeamParam bp = GetComponent<BeamParam>();

            // When the spawned beam's bGero is set, it is parented to this object and moves with
            // it.
            if (NowShot.GetComponent<BeamParam>().bGero)
            {
                NowShot.transform.parent = transform;
            }

            // Scale and parameters are copied every frame, so changes to this object's BeamParam
            // show on the live beam at once.
            Vector3 scaleV = new Vector3(bp.Scale, bp.Scale, bp.Scale);
            NowShot.transform.localScale = scaleV;
            NowShot.GetComponent<BeamParam>().SetBeamParam(bp);

        }
        else if (Shot_Beam_flag == false)
        {
            // animation_end makes the stop handling run once per firing; the wait pose is
            // requested only when no clear is pending.
            if (animation_end == false)
            {
                if(Animation_controller.Animation_flag_clear == false)
                {
                    Debug.Log("Animation_flag_clear: " + Animation_controller.Animation_flag_clear.ToString());
                    Animation_controller.Animation_flag_wait = true;
                }
                animation_end = true;
                hair_flag = 0;
            }
            if (NowShot != null)
            {
                Play_Particle.Particle_enabled = false;
                NowShot.GetComponent<BeamParam>().bEnd = true;
                // need_reload makes the ammo zeroing run once per beam, and it is skipped while
                // Next_Game_Flag is set.
                if (need_reload == false && !Game_Manager.Next_Game_Flag)
                {
                    Game_Manager.Reloading = false;
                    bullet_num = 0;
                    need_reload = true;
                }
            }
        }

        // Once the time is at or below zero, the flag is forced off every frame, so firing can't
        // restart until Shot_Beam_time is set above zero.
        if (Shot_Beam_time <= 0)
        {
            Shot_Beam_flag = false;
        }
    }
    IEnumerator Bullet_Interval()
    {
        yield return new WaitForSeconds(0.1f);

    }
}
