/*
 * Clicks a Button when the pointer stays over it for the ButtonDwell limit. Entering starts adding
 * frame time, and leaving clears it. After each click the count restarts, so continued hovering
 * clicks again every 1.5 s.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Dwellを使ったボタン
/// </summary>
public class DwellSliderButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private ButtonDwell buttonDwell;
    private bool on_Pointer_Enter;

    private void Start()
    {
        // This takes the first Slider on this object or its children; if there is none, the
        // ButtonDwell constructor throws.
        Slider slider = GetComponentInChildren<Slider>();
        buttonDwell = new ButtonDwell(slider);
    }

    void Update()
    {
        if (!on_Pointer_Enter)
        {
            return;
        }

        buttonDwell.Add_DeltaTime(Time.deltaTime);
        if (buttonDwell.Is_MaxTime)
        {
            GetComponent<Button>().onClick.Invoke();
            buttonDwell.Reset_DwellTime();
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        on_Pointer_Enter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        on_Pointer_Enter = false;
        buttonDwell.Reset_DwellTime();
    }
}
