/*
 * Relays a UI toggle's state to a Time_text_manager found on an inspector-assigned object. Each
 * Stage_N_Switch reads toggle.isOn and calls that stage's text change when the toggle is on, or
 * its text back when it is off. Start fills both cached references, so it must run before any
 * switch call.
 */
using UnityEngine;
using UnityEngine.UI;

public class Infinity_Switch : MonoBehaviour
{
    public GameObject Time_Text_Manager;
    private Time_text_manager time_text_manager;
    private Toggle toggle;

    // Start is called before the first frame update
    void Start()
    {
        time_text_manager = Time_Text_Manager.GetComponent<Time_text_manager>();
        toggle = GetComponent<Toggle>();
        // Every run of this scene begins with the toggle off, whatever state the toggle was given
        // in the scene.
        toggle.isOn = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Stage_1_Switch()
    {
        // On takes the change path and off takes the back path; stages 2 to 5 repeat this pattern.
        if(toggle.isOn){ time_text_manager.Stage_1_text_change(); }
        else if(toggle.isOn == false){ time_text_manager.Stage_1_text_Back(); }
    }

    public void Stage_2_Switch()
    {
        if(toggle.isOn){ time_text_manager.Stage_2_text_change(); }
        else if(toggle.isOn == false){ time_text_manager.Stage_2_text_Back(); }
    }

    public void Stage_3_Switch()
    {
        if(toggle.isOn){ time_text_manager.Stage_3_text_change(); }
        else if(toggle.isOn == false){ time_text_manager.Stage_3_text_Back(); }
    }

    public void Stage_4_Switch()
    {
        if(toggle.isOn){ time_text_manager.Stage_4_text_change(); }
        else if(toggle.isOn == false){ time_text_manager.Stage_4_text_Back(); }
    }

    public void Stage_5_Switch()
    {
        if(toggle.isOn){ time_text_manager.Stage_5_text_change(); }
        else if(toggle.isOn == false){ time_text_manager.Stage_5_text_Back(); }
    }
}
