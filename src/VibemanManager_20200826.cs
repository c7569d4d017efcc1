/*
 * Finds a serial-connected device in one of two versions, β1 or β2, and hands its open port to
 * VibemanState.vibe_port. The first Start lists the COM ports and searches all of them; once
 * once_run is set, later Starts only rebuild the dropdowns from static fields. The full search
 * probes ports on a thread-pool thread and posts UI changes back to the captured main-thread
 * context. Choosing a port in the COM dropdown probes just that port. Vibration time, work mode
 * and port index live in static fields, so they survive scene reloads and VibemanState can read
 * them.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System.IO.Ports;
using System;
using UnityEngine.Networking;

public class VibemanManager_20200826 : MonoBehaviour
{

    [SerializeField]
    private TextMeshProUGUI text_tmp;

    /// <summary>
    /// Number of 0x2c bytes seen during the current β1 probe; five of them identify a β1 device.
    /// </summary>
    private int commaCount = 0;
    /// <summary>
    /// Set to 1 once a port answers, after which the search loop skips the remaining ports. Only
    /// VibeManSerch_Button resets it to 0.
    /// </summary>
    private int vibeFoundFlag = 0;

    /// <summary>
    /// Index of the port being probed in the full search. It is raised after each probed port, so
    /// after a find it equals the found index plus one.
    /// </summary>
    private int number;
    private int number_save;
    private int allnumber;


    /// <summary>
    /// Name of the found port, or the sentinel "NotFound_VibeMan" that the UI step tests for.
    /// </summary>
    private static string _portname;
    private static int _portnum;

    [SerializeField]
    private TextMeshProUGUI time_tmp;

    [SerializeField]
    private TMP_Dropdown work_dropdown_tmp;
    private List<string> dropdown_list_B1 = new List<string>(1) { "β1 + 振動まくら" };
    /// <summary>
    /// β2 offers two modes. Index 1 is the switch mode, which DropDownValueChange and
    /// VibemanState.Write_Messeage treat differently from index 0.
    /// </summary>
    private List<string> dropdown_list_B2 = new List<string>(2) { "β2 + 振動まくら" , "β2 + スイッチ機器(任意時間)"  };
    public static int dropdown_value = 0;

    [SerializeField]
    private Image dropdown_raycastimage;

    [SerializeField]
    private TextMeshProUGUI bata_tmp;

    [SerializeField]
    private Image image;

    [SerializeField]
    private Sprite b1_sprite;
    [SerializeField]
    private Sprite b2_sprite;

    [SerializeField]
    private TMP_Dropdown com_dropdown_tmp;

    public static int comdropdownvalue = 0;

    /// <summary>
    /// Vibration time in milliseconds, starting at 200. ChangeTimeValue adjusts it, and
    /// Write_Messeage sends it for non-zero modes.
    /// </summary>
    public static int vibe_time = 200;



    /// <summary>
    /// Static, so it persists across scene loads: false makes Start search, true makes it restore.
    /// It is set when a search or a single-port probe completes.
    /// </summary>
    private static bool once_run = false;

    /// <summary>
    /// Token source of the running full search. It is cancelled and replaced when a new search
    /// starts or a port is picked.
    /// </summary>
    private CancellationTokenSource tokenSource = null;

    [SerializeField]
    private GameObject vibeman_states;

    private static GameObject VibeMan_Stats;

    /// <summary>
    /// Holds "β1", "β2", or "" when nothing was found; Start switches on it to rebuild the work
    /// dropdown.
    /// </summary>
    private static string vibeman_ver = "";

    private void Start()
    {
        if (once_run == false)
        {


            try
            {
                // Only this first-run branch instantiates the vibeman_states prefab, so reloads do
                // not create another.
                Instantiate(vibeman_states, transform.position, transform.rotation);


                work_dropdown_tmp.ClearOptions();

                work_dropdown_tmp.interactable = false;

                com_dropdown_tmp.ClearOptions();

                foreach (string i in SerialPort.GetPortNames())

                {

                    com_dropdown_tmp.options.Add(new TMP_Dropdown.OptionData(i));

                }
                com_dropdown_tmp.value = 0;

            }
            finally
            {
                // In finally, so the search starts even if setting up the dropdowns throws.
                VibeManSerch_Button();

            }
        }
        else
        {
            // Restores the work dropdown for the remembered version; for "" only the status text
            // and an empty, disabled dropdown are set.
            switch (vibeman_ver)
            {
                case "β1":

                    image.sprite = b1_sprite;

                    work_dropdown_tmp.ClearOptions();

                    work_dropdown_tmp.AddOptions(dropdown_list_B1);

                    work_dropdown_tmp.interactable = true;

                    break;

                case "β2":

                    image.sprite = b2_sprite;

                    work_dropdown_tmp.ClearOptions();

                    work_dropdown_tmp.AddOptions(dropdown_list_B2);

                    work_dropdown_tmp.interactable = true;

                    break;


                case "":

                    bata_tmp.text = "None";

                    work_dropdown_tmp.ClearOptions();

                    work_dropdown_tmp.interactable = false;

                    break;

            }

            // Set after the options are rebuilt, so the saved index refers to the new list.
            work_dropdown_tmp.value = dropdown_value;


            com_dropdown_tmp.ClearOptions();

            // Port names are read again on each reload, so the saved index picks by position and
            // may point at another port if the list changed.
            foreach (string i in SerialPort.GetPortNames())
            {
                com_dropdown_tmp.options.Add(new TMP_Dropdown.OptionData(i));
            }
            com_dropdown_tmp.value = comdropdownvalue;

        }

        if (time_tmp != null)
        {
            ChangeTimeValue(0);
        }

    }

    /// <summary>
    /// Adds value milliseconds to the shared time and shows it, e.g. 200 plus 100 shows "300ms".
    /// When the time is exactly 0, a negative step becomes 0, so 0 with -100 stays 0.
    /// </summary>
    public void ChangeTimeValue(int value)
    {
        if (vibe_time == 0 && value < 0)
        {
            value = 0;
        }

        vibe_time += value;
        time_tmp.text = vibe_time.ToString() + "ms";
    }

    

    /// <summary>
    /// Starts a fresh full search. It clears the status text, cancels and disposes any earlier
    /// search's token source, resets the found flag and launches VibeManSerch without awaiting it.
    /// </summary>
    public void VibeManSerch_Button()
    {

        bata_tmp.text = "";

        // Stays false until this search completes, so a scene reload mid-search makes Start search
        // again.
        once_run = false;

        if (tokenSource != null)
        {
            tokenSource.Cancel();
            tokenSource.Dispose();
            tokenSource = null;
        }

        tokenSource = new CancellationTokenSource();
        CancellationToken token = tokenSource.Token;

        // A flag left at 1 from a previous find would make the loop skip every port.
        vibeFoundFlag = 0;


        VibeManSerch(token);

        

    }

    /// <summary>
    /// Probes each port in turn, first for β1 by listening and then for β2 by asking, stops at the
    /// first port that answers, and updates the UI. It is async void, so callers cannot await it or
    /// observe its exceptions.
    /// </summary>
    private async void VibeManSerch(CancellationToken cancelToken)
    {
        Image_Rotation.START_ROTATION_FLAG = true;

        // Captured before the first await, while still on the main thread, so UI work can be
        // posted back to it later.
        var main_thread = SynchronizationContext.Current;

        Debug.Log("Run");

        List<string> _portList = new List<string>();

        // A snapshot of the port names. The same list fills the COM dropdown afterwards, so its
        // positions match number.
        _portList.AddRange(SerialPort.GetPortNames());

        allnumber = _portList.Count;

        number = 0;

        _portname = "NotFound_VibeMan";

        // Closes the previously found port before probing, so that port can be opened again if the
        // device is still there.
        if(VibemanState.vibe_port != null)
        {
            VibemanState.SelialPort_Close();
        }

        vibeman_ver = "";

        // Probing runs on a thread-pool thread, since each blocking serial read can wait up to
        // 2000 ms.
        await Task.Run(async () =>
        {

            foreach (string _portName in _portList)
            {
                if (cancelToken.IsCancellationRequested)
                {
                    Debug.Log("Canceled");
                    // 中止したことを通知して、ループから抜け出す
                    cancelToken.ThrowIfCancellationRequested();
                }

                /*-----B1 Vibeman----*/
                if (vibeFoundFlag == 0)
                {
                    // The \\.\ prefix opens the port through the Windows device namespace, which
                    // port names such as COM10 need.
                    SerialPort port = new SerialPort(@"\\.\" + _portName, 9600, Parity.None, 8, StopBits.One);

                    try
                    {
                        port.Handshake = Handshake.None;
                        port.ReadTimeout = 2000;
                        port.RtsEnable = true;
                        port.DtrEnable = true;
                        commaCount = 0;


                        port.Open();

                        // Reads up to 255 bytes, each waiting at most 2000 ms; a timeout throws
                        // and counts as not found. Five 0x2c bytes within those reads mark a β1
                        // device.
                        for (var i = 0; i < 255; i++)
                        {

                            if (port.ReadByte() == 0x2c)
                                commaCount++;

                            if (commaCount == 5)
                            {

                                Debug.Log("Arduino Find");

                                VibemanState.vibe_port = port;

                                // Once found, reads wait only 1 ms, so later reads on the shared
                                // port do not stall.
                                port.ReadTimeout = 1;

                                vibeFoundFlag = 1;
                                port.DiscardInBuffer();

                                _portname = _portName;
                                _portnum = number;
                                vibeman_ver = "β1";

                                // This break leaves only the for loop; the β2 block below still
                                // runs on the same port before the search moves on.
                                break;

                            }

                        }
                        port.DiscardInBuffer();
                        port.DiscardOutBuffer();

                    }
                    catch (System.Exception e)
                    {
                        Debug.Log("Exception" + e);
                        
                        Debug.Log("Vibeman B1 Not Find ");
                    }
                    finally
                    {
                        Debug.Log("_portName" + _portName);
                        
                        Debug.Log("Vibeman B1 Not Find ");
                    }

                    /*-----B2 Vibeman----*/
                    try
                    {
                        // The β2 check reuses the port object from the β1 step; if opening it
                        // failed there, the write below throws and is caught.
                        port.Handshake = Handshake.None;

                        port.ReadTimeout = 2000;
                        port.WriteTimeout = 500;
                        port.RtsEnable = true;
                        port.DtrEnable = true;

                        commaCount = 0;
                        port.NewLine = "\n";


                        await Task.Delay(1000);

                        // Sends the query as a "\n"-terminated line. A β2 answers with a line
                        // whose first '-'-separated field is "iamvibeman2", e.g. "iamvibeman2-x"
                        // splits into "iamvibeman2" and "x".
                        port.WriteLine("areyouvibeman");
                        Debug.Log("write");


                        var rl = port.ReadLine();

                        var split = rl.Split('-');


                        Debug.Log("rl"+ rl);

                        if (split[0] == "iamvibeman2")
                        {
                            Debug.Log("Arduino Find");
                            VibemanState.vibe_port = port;

                            port.ReadTimeout = 1;
                            vibeFoundFlag = 1;
                            _portname = _portName;
                            _portnum = number;
                            vibeman_ver = "β2";

                            // This break leaves the whole foreach; the finally below still runs
                            // first and raises number.
                            break;
                        }

                        Debug.Log("read1");

                        // A second line is read in case the first was not the answer; two misses
                        // fall through to not found.
                        rl = port.ReadLine();
                        Debug.Log("rl" + rl);

                        split = rl.Split('-');

                        if (split[0] == "iamvibeman2")
                        {
                            Debug.Log("Arduino Find");
                            VibemanState.vibe_port = port;

                            port.ReadTimeout = 1;
                            vibeFoundFlag = 1;
                            _portname = _portName;
                            _portnum = number;
                            vibeman_ver = "β2";


                            break;
                        }

                        Debug.Log("read2");

                        port.DiscardInBuffer();
                        port.DiscardOutBuffer();

                    }
                    catch (System.Exception e)
                    {
                        Debug.Log("Exception" + e);
                    }
                    finally
                    {
                        Debug.Log("vibefoundflag" + vibeFoundFlag);

                        // Only a port without a device is closed. The found port stays open in
                        // VibemanState.vibe_port, with reads cut to 1 ms again after the β2 check.
                        if (vibeFoundFlag == 0)
                        {
                            if (port.IsOpen)
                            {
                                port.Close();
                                port.Dispose();
                            }
                        }
                        else if (VibemanState.vibe_port == port)
                        {
                            port.ReadTimeout = 1;
                        }
                        // Counts each probed port, found or not. For example, with ports A, B and
                        // C and the device on B, number ends at 2 and C is skipped.
                        number++;
                    }
                }

            }

        }).ConfigureAwait(false);

        // A search cancelled while it probed its last port ends here too, so it leaves the UI and
        // the newer search's token source alone.
        cancelToken.ThrowIfCancellationRequested();


        // After ConfigureAwait(false) this code may run on a thread-pool thread, so all UI changes
        // go through main_thread.Post. Post only queues the callback, so the finally below runs
        // before the UI is updated.
        try
        {
            //  UI操作
            main_thread.Post(_=>{

                if (_portname != "NotFound_VibeMan")
                {

                    switch (vibeman_ver)
                    {
                        case "β1":

                            image.sprite = b1_sprite;

                            work_dropdown_tmp.ClearOptions();

                            work_dropdown_tmp.AddOptions(dropdown_list_B1);

                            work_dropdown_tmp.interactable = true;

                            break;

                        case "β2":

                            image.sprite = b2_sprite;

                            work_dropdown_tmp.ClearOptions();

                            work_dropdown_tmp.AddOptions(dropdown_list_B2);

                            work_dropdown_tmp.interactable = true;

                            break;


                        case "":

                            bata_tmp.text = "None";

                            work_dropdown_tmp.ClearOptions();

                            work_dropdown_tmp.interactable = false;

                            break;

                    }

                    Debug.Log("SetVibeManPort : " + vibeman_ver);

                }
                else
                {
                    image.sprite = null;

                    bata_tmp.text = "None";

                    work_dropdown_tmp.ClearOptions();

                    work_dropdown_tmp.interactable = false;

                }

                com_dropdown_tmp.ClearOptions();

                com_dropdown_tmp.AddOptions(_portList);


                Debug.Log("_portList.IndexOf(_portname) " + _portList.IndexOf(_portname));

                Debug.Log("number " + (number-1));

                // The list comes from the snapshot, so this selects the found port, or the last
                // probed port when none answered. With no ports at all, number - 1 is -1.
                com_dropdown_tmp.value = number - 1;

                comdropdownvalue = number - 1;


                

            },null);

        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
        finally
        {
            // A cancelled search throws before the UI step and never gets here, so in that case
            // once_run stays false.
            once_run = true;

            Image_Rotation.START_ROTATION_FLAG = false;

            if (tokenSource != null)
            {
                tokenSource.Dispose();
                tokenSource = null;
            }
        }

        Image_Rotation.START_ROTATION_FLAG = false;

    }


    private static void DataReceivedHandler(object sender, SerialDataReceivedEventArgs e)
    {
        SerialPort sp = (SerialPort)sender;
        string indata = sp.ReadLine();
        Debug.Log("data" + indata);
    }

    private void Update()
    {
        // Releasing F starts a new full search and cancels any running one.
        if (Input.GetKeyUp(KeyCode.F))
        {
            Debug.Log("F");
            VibeManSerch_Button();
        }

        if (number_save != number) {

            number_save=number;



        }
    }


    private void OnApplicationQuit()
    {
        // Cancels a running search, then closes the found port; if no port was ever set, the
        // resulting exception is caught and logged.
        if (tokenSource != null)
        {
            tokenSource.Cancel();
            tokenSource.Dispose();
            tokenSource = null;
        }
        
        try
        {
            
            if (VibemanState.vibe_port.IsOpen == true)
            {
                VibemanState.vibe_port.Close();
                VibemanState.vibe_port.Dispose();
            }

        }
        catch (System.Exception e)
        {
            Debug.Log("error:" + e);
        }

    }

    /// <summary>
    /// Stores the chosen work mode for Write_Messeage. Index 1, the β2 switch mode, disables the
    /// raycast image, and every other index enables it.
    /// </summary>
    public void DropDownValueChange()
    {
        dropdown_value = work_dropdown_tmp.value;

        if (work_dropdown_tmp.value == 1)
        {
            dropdown_raycastimage.enabled = false;
        }
        else
        {
            dropdown_raycastimage.enabled = true;
        }
    }

    /// <summary>
    /// Cancels any running full search and probes only the port named by the dropdown's caption.
    /// The index is saved at once and again when the probe finishes.
    /// </summary>
    public void COMport_DropDownChange()
    {
        if (tokenSource != null)
        {
            tokenSource.Cancel();
            tokenSource.Dispose();
            tokenSource = null;
        }
        ComIsVibeman(com_dropdown_tmp.captionText.text);
        comdropdownvalue = com_dropdown_tmp.value;


    }

    /// <summary>
    /// Single-port form of the search, with no cancellation and no Task.Run. Everything up to the
    /// first await runs on the main thread, so the β1 reads can block it for up to 2000 ms each.
    /// </summary>
    private async void ComIsVibeman(string _portName)
    {
        // A local that hides the static field, so this probe uses it only to pick the UI branch
        // and leaves the static name unchanged.
        string _portname = "NotFound_VibeMan";



        var port = new SerialPort(@"\\.\" + _portName, 9600, Parity.None, 8, StopBits.One);

        Image_Rotation.START_ROTATION_FLAG = true;



        if (VibemanState.vibe_port != null)
        {
            VibemanState.SelialPort_Close();
        }

        vibeman_ver = "";


        /*-----B1 Vibeman----*/


        try
            {
                port.Handshake = Handshake.None;
                port.ReadTimeout = 2000;
                port.RtsEnable = true;
                port.DtrEnable = true;
                commaCount = 0;


                port.Open();

                for (var i = 0; i < 255; i++)
                {

                    if (port.ReadByte() == 0x2c)
                        commaCount++;

                    if (commaCount == 5)
                    {

                        Debug.Log("Arduino Find");

                        VibemanState.vibe_port = port;

                        port.ReadTimeout = 1;

                        vibeFoundFlag = 1;
                        port.DiscardInBuffer();

                        _portname = _portName;
                        _portnum = number;
                        vibeman_ver = "β1";

                    }

                }
                port.DiscardInBuffer();
                port.DiscardOutBuffer();

            }
            catch (System.Exception e)
            {
                Debug.Log("Exception" + e);

                Debug.Log("Vibeman B1 Not Find ");
            }
            finally
            {
                Debug.Log("_portName" + _portName);

                Debug.Log("Vibeman B1 Not Find ");
            }

        

        /*-----B2 Vibeman----*/
        try
        {
            port.Handshake = Handshake.None;

            port.ReadTimeout = 2000;
            port.WriteTimeout = 500;
            port.RtsEnable = true;
            port.DtrEnable = true;

            commaCount = 0;
            port.NewLine = "\n";


            // The await returns to Unity's main thread, so the two ReadLine calls below also block
            // it for up to 2000 ms each.
            await Task.Delay(1000);

            port.WriteLine("areyouvibeman");
            Debug.Log("write");


            var rl = port.ReadLine();

            var split = rl.Split('-');


            Debug.Log("rl" + rl);

            if (split[0] == "iamvibeman2")
            {
                Debug.Log("Arduino Find");
                VibemanState.vibe_port = port;

                port.ReadTimeout = 1;
                vibeFoundFlag = 1;
                _portname = _portName;
                _portnum = number;
                vibeman_ver = "β2";

            }
            else
            {

                Debug.Log("read1");

                rl = port.ReadLine();
                Debug.Log("rl" + rl);

                split = rl.Split('-');

                if (split[0] == "iamvibeman2")
                {
                    Debug.Log("Arduino Find");
                    VibemanState.vibe_port = port;

                    port.ReadTimeout = 1;
                    vibeFoundFlag = 1;
                    _portname = _portName;
                    _portnum = number;
                    vibeman_ver = "β2";


                
                }

                Debug.Log("read2");
            }

            port.DiscardInBuffer();
            port.DiscardOutBuffer();

        }
        catch (System.Exception e)
        {
            Debug.Log("Exception" + e);
        }
        finally
        {
            Debug.Log("vibefoundflag" + vibeFoundFlag);

            // A port found by the β1 check keeps 1 ms reads after the β2 check.
            if (VibemanState.vibe_port == port)
            {
                port.ReadTimeout = 1;
            }
        }


        try
        {
            //  UI操作

            if (_portname != "NotFound_VibeMan")
            {

                switch (vibeman_ver)
                {
                    case "β1":

                        image.sprite = b1_sprite;

                        work_dropdown_tmp.ClearOptions();

                        work_dropdown_tmp.interactable = true;

                        work_dropdown_tmp.AddOptions(dropdown_list_B1);

                        break;

                    case "β2":

                        image.sprite = b2_sprite;

                        work_dropdown_tmp.ClearOptions();

                        work_dropdown_tmp.interactable = true;

                        work_dropdown_tmp.AddOptions(dropdown_list_B2);

                        break;


                    case "":

                        bata_tmp.text = "None";

                        work_dropdown_tmp.ClearOptions();

                        work_dropdown_tmp.interactable = false;

                        break;

                }

                Debug.Log("SetVibeManPort : " + vibeman_ver);

            }
            else
            {
                image.sprite = null;

                bata_tmp.text = "None";

                work_dropdown_tmp.ClearOptions();

                work_dropdown_tmp.interactable = false;
                // A port that did not answer is closed here; a found port stays open in
                // VibemanState.vibe_port.
                if (port.IsOpen == true)
                {
                    port.Close();
                    port.Dispose();
                }


            }




        }
        catch (System.Exception e)
        {
            Debug.Log(e);
        }
        finally
        {
            once_run = true;

            Image_Rotation.START_ROTATION_FLAG = false;

            comdropdownvalue = com_dropdown_tmp.value;

            Debug.Log(comdropdownvalue);

        }




    }

}
