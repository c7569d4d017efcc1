/*
 * Keyboard shortcuts for the title screen. Keys 0 to 3 go to the four modes through the scene's
 * Scene_Transfar and play a button sound. Escape or E quits, M toggles cursor visibility, and P
 * toggles the shortcut canvas and pauses time while it is shown.
 */
using UnityEngine;

public class ShortCommand_InTitle : MonoBehaviour
{
    [SerializeField] AudioSource ButtonSEAudio;

    Scene_Transfar scene_Transfar;

    // Start is called before the first frame update
    void Start()
    {
        scene_Transfar = FindObjectOfType<Scene_Transfar>();
    }

    // Update is called once per frame
    void Update()
    {
        Command();
    }

    void Command()
    {
        // The else-if chain handles at most one key per frame, checked in this order.
        if (Input.GetKeyDown(KeyCode.Alpha0))
        {
            scene_Transfar.Trance_Scratch();
            ButtonSEAudio.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            scene_Transfar.Trance_Asteroid();
            ButtonSEAudio.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            scene_Transfar.Trance_PanelMode();
            ButtonSEAudio.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            scene_Transfar.Trance_CrushMode();
            ButtonSEAudio.Play();
        }
        else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.E))
        {
            Application.Quit();
        }
        else if (Input.GetKeyDown(KeyCode.M))
        {
            Cursor.visible = (Cursor.visible) ? false : true;
        }
        else if (Input.GetKeyDown(KeyCode.P))
        {
            ShortcutCanvasManager canvasManager = FindObjectOfType<ShortcutCanvasManager>();
            // The pause follows the canvas state read back after toggling: timeScale is 0 while
            // the canvas is shown and 1 while it is hidden.
            canvasManager.SetCanvasActive(!canvasManager.IsCanvasActive);
            if (canvasManager.IsCanvasActive) Time.timeScale = 0;
            else Time.timeScale = 1;
        }
    }
}
