/*
 * Saves a PNG screenshot when C is pressed or ScreenShot is called, then plays a camera sound and
 * shows a shutter image for 0.2 seconds. The first instance is kept across scene loads and later
 * copies destroy themselves.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public class Capture : MonoBehaviour
{
    [SerializeField] AudioClip Camera_Sound;
    AudioSource SE_Audio;
    static GameObject CaptureObject;
    [SerializeField] Image shutter_Image;
    void Start()
    {
        if (CaptureObject == null)
        {
            CaptureObject = gameObject;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        SE_Audio = GetComponent<AudioSource>();

    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.C))
        {
            ScreenShot();
        }
    }

    public void ScreenShot()
    {
        StartCoroutine(Shutter_Coroutine());
    }

    IEnumerator Shutter_Coroutine()
    {
        Debug.Log("スクショ");

        // Files go to YOUR_RECORD/ScreenShot beside the data folder and are named by the current
        // time to the second.
        var path = Application.dataPath + "/../YOUR_RECORD/ScreenShot/";
        var fileName = DateTime.Now.ToString("yyyyMMddHHmmss");
        if (!Directory.Exists(path))
            Directory.CreateDirectory(path);

        ScreenCapture.CaptureScreenshot(
            path + fileName + ".png");
        // The shutter image is shown only after a frame, which keeps it out of the capture that is
        // taken at the end of the frame.
        yield return null;

        SE_Audio.PlayOneShot(Camera_Sound);
        shutter_Image.enabled = true;
        yield return new WaitForSeconds(.2f);
        shutter_Image.enabled = false;
    }

}
