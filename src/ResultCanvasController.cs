using UnityEngine;

public class ResultCanvasController : MonoBehaviour
{
    /// <summary>
    /// This toggles only the Canvas component, so the GameObject and its scripts keep running while
    /// hidden.
    /// </summary>
    public void SetActive(bool is_active)
    {
        var this_canvas = GetComponent<Canvas>();
        this_canvas.enabled = is_active;
    }
}
