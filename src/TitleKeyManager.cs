/*
 * Handles keyboard shortcuts each frame: B toggles mute through a coroutine, G plays this object's
 * sound and flips the gaze trace, and E quits when released.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleKeyManager : MonoBehaviour
{
    [SerializeField]
    private Title_Manager _TM;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            StartCoroutine(BGM_SE_MuteManagement.MuteStateChange());
        }

        if (Input.GetKeyDown(KeyCode.G))
        {
            this.GetComponent<AudioSource>().Play();

            // The title scene flips its enable slider, whose listener updates the flag; any other
            // scene resets the line creator directly.
            if (SceneManager.GetActiveScene().name == "TitleScene")
            {
                _TM.GazeTraceEnbleSlider_Change();
            }
            else
            {
                FindObjectOfType<GazeLinkLine_Create>().gazeLinkLineBoolReset();
            }     
        }

        if (Input.GetKeyUp(KeyCode.E))
        {
            //終了する
            Application.Quit();
        }
    }
}
