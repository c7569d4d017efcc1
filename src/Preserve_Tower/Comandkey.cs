/*
 * Global keyboard shortcuts polled every frame: T or Escape loads the title scene, R reloads the
 * active scene, E quits, M toggles the cursor, and P shows or hides a shortcut canvas, pausing the
 * game while it is shown.
 */
using UnityEngine;

namespace Preserve_Tower {
    public class Comandkey : MonoBehaviour {
        // Start is called before the first frame update

        [SerializeField]
        private AudioSource SE_Audio;
        void Start()
        {
            
        }

        // Update is called once per frame
        void Update()
        {
            // The key checks are separate ifs, so keys pressed in the same frame all act.
            if (Input.GetKeyDown(KeyCode.T) || Input.GetKeyDown(KeyCode.Escape))
            {
                SE_Audio.Play();
                // timeScale outlives the scene load, so a pause from P is lifted here.
                Time.timeScale = 1f;

                UnityEngine.SceneManagement.SceneManager.LoadScene("TitleScene");
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                SE_Audio.Play();
                Time.timeScale = 1f;

                // Reloading by the active scene's own name restarts whichever scene this component
                // runs in.
                UnityEngine.SceneManagement.SceneManager.LoadScene(UnityEngine.SceneManagement.SceneManager.
                  GetActiveScene().name);
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                Application.Quit();
            }

            if (Input.GetKeyDown(KeyCode.M))
            {
                Cursor.visible = Cursor.visible ? false : true;
            }

            ///<summary>ショートカットキーを記したキャンバスの起動</summary>
            if (Input.GetKeyDown(KeyCode.P))
            {
              // Looked up on every press, so a ShortcutCanvasManager must exist in the scene.
              var canvaManager = GameObject.FindObjectOfType<ShortcutCanvasManager>();
              canvaManager.SetCanvasActive(!canvaManager.IsCanvasActive);
              // The state is read after the toggle, so showing the canvas sets timeScale to 0 and
              // hiding it sets it back to 1.
              if(canvaManager.IsCanvasActive)
              {
                Time.timeScale = 0f;
              }else
              {
                Time.timeScale = 1f;
              }
            }
        }
    }
}
