using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class OptionBtn : MonoBehaviour
{
    //インスペクターから参照するフィールド
    public GameObject Canvas;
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

    public void Click_Option_Btn()
    {
        Option_Canvas.enabled = true;
        Canvas.SetActive(false);
        Select_SE.Play();
        Debug.Log("In");
    }

    /// <summary>
    /// Application.Quit does nothing in the editor.
    /// </summary>
    public void ClickedQuitBtn()
    {
        Select_SE.Play();
        Application.Quit();
    }

    public void ClickedBackBtn()    //Backボタンが押されたとき
    {
        Select_SE.Play();
        // Build index 0 is the scene loaded on Back.
        SceneManager.LoadScene(0);
    }
}
