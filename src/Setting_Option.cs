/*
 * Switches between the main canvas, the option canvas and the time option canvas, and quits on
 * Escape. The option canvas is shown and hidden through its Canvas.enabled flag, while the other
 * two objects use SetActive.
 */
using UnityEngine;
using UnityEngine.UI;

public class Setting_Option : MonoBehaviour
{
    //インスペクターから参照するフィールド
    public GameObject Canvas;
    public Canvas Option_Canvas;
    public GameObject Time_Option_Canvas;
    public AudioSource Select_SE;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown("escape"))
        {
            Application.Quit();
        }
    }

    public void Click_Option_Btn()
    {
        Option_Canvas.enabled = true;
        Canvas.SetActive(false);
        Debug.Log("In");
    }

    public void Back_Btn()
    {
        Option_Canvas.enabled = false;
        Canvas.SetActive(true);
        // Only the back paths play the select sound; Click_Option_Btn is silent.
        Select_SE.GetComponent<AudioSource>().Play();
    }

    public void Back_Time_Btn()
    {
        Option_Canvas.enabled = true;
        Time_Option_Canvas.SetActive(false);
        Select_SE.GetComponent<AudioSource>().Play();
    }

}
