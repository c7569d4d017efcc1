/*
 * Holds, in a static field, the serial port that VibemanManager_20200826 found, and sends it
 * commands built from that manager's static settings. Its object survives scene loads, sends a
 * command when Space is pressed, and closes the port when the application quits. Each port helper
 * catches and logs its errors, which also covers vibe_port never having been set.
 */
using UnityEngine;
using System.IO.Ports;
using System;

public class VibemanState : MonoBehaviour
{
    public static SerialPort vibe_port=null;

    // Start is called before the first frame update
    void Start()
    {
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// The message argument is always replaced: dropdown_value 0 sends "9", and any other value
    /// sends "8:2:" plus vibe_time, e.g. 200 gives "8:2:200". Write errors are logged.
    /// </summary>
    public static void Write_Messeage(string message)
    {
        if(VibemanManager_20200826.dropdown_value == 0)
        {
            message = "9";
        }
        else
        {
            message = "8:2:" + VibemanManager_20200826.vibe_time.ToString();
        }

        try
        {
            vibe_port.WriteLine(message);
        }
        catch (System.Exception e)
        {
            Debug.Log("Error" + e);

        }

    }

    public static void SelialPort_Close()
    {
        try
        {

            if (vibe_port.IsOpen == true)
            {
                vibe_port.Close();
                vibe_port.Dispose();
            }

        }
        catch (System.Exception e)
        {
            Debug.Log("error:" + e);
        }
    }

    public static void SelialPort_Open()
    {
        try
        {

            if (vibe_port.IsOpen == false)
            {
                vibe_port.Open();
            }

        }
        catch (System.Exception e)
        {
            Debug.Log("error:" + e);
        }
    }


    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            Write_Messeage("9");
        }
    }

    private void OnApplicationQuit()
    {
        SelialPort_Close();
    }
}
