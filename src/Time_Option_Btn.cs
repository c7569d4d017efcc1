using UnityEngine;
using UnityEngine.UI;

public class Time_Option_Btn : MonoBehaviour
{
    //インスペクターから参照するフィールド
    public GameObject Time_Option_Canvas;
    public Canvas Option_Canvas;
    public AudioSource Select_SE;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Swaps the option canvas for the time option screen; Back_Time_Btn reverses it.
    /// </summary>
    public void Click()
    {
        Option_Canvas.enabled = false;
        Time_Option_Canvas.SetActive(true);
        Select_SE.GetComponent<AudioSource>().Play();
    }
}
