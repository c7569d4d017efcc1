/*
 * Fades a full-screen Image to black and then loads the result scene for the current mode. Start
 * hides the object unless Game_Manager.Fade_Out is set. Once the static isFadeout is raised,
 * Update calls StartFadeOut every frame. That method raises alpha by the frame time and, on
 * reaching 1, clears the flag and loads the scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class Fade_Controller : MonoBehaviour
{
    private float Timer;

    private float alfa;
    private Image Image_Color;
    //フェードイン・アウトの関数を呼び出すか
    public static bool isFadeout,isFadein;

    // Start is called before the first frame update
    void Start()
    {
        Timer = 0;
        Image_Color = GetComponent<Image>();
        alfa = Image_Color.color.a;

        Image_Color.enabled = true;

        //最初、フェードイン完了にする
        if(!Game_Manager.Fade_Out)
        {
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Timer += Time.deltaTime;
        if (isFadeout == true)
        {
            StartFadeOut();
        }
    }
    void StartFadeOut()
    {
        // A fade from alpha 0 takes about one second of scaled time and stalls while timeScale is
        // 0.
        alfa += Time.deltaTime;

        SetAlpha();

        if (alfa >= 1f)
        {
            isFadeout = false;
            // Mode 0 loads ResultScene and Mode 1 loads Panel_Mode_ResultScene. Any other mode
            // loads nothing and leaves the screen black.
            switch (Mode_Drop_Down.Mode)
            {
                case 0:
                    SceneManager.LoadScene("ResultScene");
                    break;
                case 1:
                    SceneManager.LoadScene("Panel_Mode_ResultScene");
                    break;
            }
        }
    }
    private void SetAlpha()
    {
        Image_Color.color = new Color(0f, 0f, 0f, alfa);
    }
}
