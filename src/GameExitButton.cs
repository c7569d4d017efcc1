/*
 * Quits the application once the pointer stays over this object long enough: while it hovers, the
 * slider shows the value kept by DeltaTime, and leaving resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GameExitButton : MonoBehaviour,IPointerEnterHandler,IPointerExitHandler {
    [SerializeField]
    private Slider slider;
    private const float max_Time = 1f;

    private DeltaTime deltaTime;

    private bool onMouse;
    void Start () {
        deltaTime = new DeltaTime (0f);
    }
    void Update () {
        if (!onMouse) {
            return;
        }

        // AddDeltaTime and Reset return the new value, which is assigned back; the quit happens
        // once it exceeds max_Time of 1. Application.Quit has no effect in the editor.
        this.deltaTime = this.deltaTime.AddDeltaTime ();
        this.slider.value = this.deltaTime.GetValue;

        if (this.deltaTime.GetValue > max_Time) {
            Application.Quit ();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        onMouse = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        onMouse = false;
        this.deltaTime = this.deltaTime.Reset();
        this.slider.value = this.deltaTime.GetValue;
    }
}
