/*
 * Shows or hides the shortcut canvas by enabling its Canvas component and reports that state.
 * Start must run before either one is used.
 */
using UnityEngine;

public class ShortcutCanvasManager : MonoBehaviour
{
    Canvas this_Canvas;
    // Start is called before the first frame update
    void Start()
    {
        this_Canvas = GetComponent<Canvas>();
    }

   public void SetCanvasActive(bool is_canvasopen)
    {
        this_Canvas.enabled = is_canvasopen;
    }

    public bool IsCanvasActive
    {
        get
        {
            return this_Canvas.enabled;
        }
    }
}
