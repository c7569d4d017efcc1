/*
 * Pressing T returns the scene to its main view from any overlay. It hides the option, time,
 * credit, button and explain layers, shows the main canvas, resets the time scale to 1 and plays a
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class Input_T : MonoBehaviour
{
    //インスペクターから参照するフィールド
    public GameObject Canvas;
    public Canvas Option_Canvas;
    public GameObject Time_Canvas;
    public AudioSource _SE;
    public GameObject Credit_Image;
    public GameObject Btn;
    public GameObject Explain_Image;
    public GameObject MainCamera;
    public GameObject CreditCamera;
    public GameObject CreditCanvas;
    
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
            Option_Canvas.enabled = false;
            Canvas.SetActive(true);
            Time_Canvas.SetActive(false);
            Credit_Image.SetActive(false);
            Btn.SetActive(false);
            Explain_Image.GetComponent<Canvas>().enabled = false;
            // The credit camera and credit canvas are turned off only when the main camera was
            // inactive, so a press in the main view leaves both camera objects alone.
            if (MainCamera.activeSelf == false)
            {
                MainCamera.SetActive(true);
                CreditCamera.SetActive(false);
                CreditCanvas.SetActive(false);
            }
            Time.timeScale = 1.0f;
            _SE.Play();
        }

    }
}
