/*
 * Replaces the mouse cursor with a software-drawn texture. Start sets the default image with its
 * hotspot at (64, 64). OnSceneLoaded picks the needle image, with hotspot (30, 123), only when
 * Gun_Type.Gun_Type_Num is 3 and the active scene is "MainScene"; in every other case it uses the
 * default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cursor_Image : MonoBehaviour
{
    public Texture2D Cursor_image;

    public Texture2D CursorImage_Needle;

    private Vector2 hotspot;

    private Vector2 hotspotNeedle;

    private bool cursorChange;

    // Start is called before the first frame update
    void Start()
    {
        // The hotspot is the pixel of the texture that marks the click point.
        hotspot = new Vector2(64, 64);
        hotspotNeedle = new Vector2(30, 123);
        cursorChange = false;
        Cursor.SetCursor(Cursor_image, hotspot, CursorMode.ForceSoftware);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if(Gun_Type.Gun_Type_Num == 3)
        {
            if(SceneManager.GetActiveScene().name == "MainScene")
            {
                Cursor.SetCursor(CursorImage_Needle, hotspotNeedle, CursorMode.ForceSoftware);
            }
            else
            {
                Cursor.SetCursor(Cursor_image, hotspot, CursorMode.ForceSoftware);
            }
        }

        else
        {
            Cursor.SetCursor(Cursor_image, hotspot, CursorMode.ForceSoftware);
        }
    }
}
