/*
 * Shows or hides the object by toggling its Canvas component, leaving the GameObject active.
 */
using UnityEngine;

public class ResultCanvasController : MonoBehaviour
{
    public void SetActive(bool is_active)
    {
        GetComponent<Canvas>().enabled = is_active;
    }
}
