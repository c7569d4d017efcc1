/*
 * Keeps the shared brush size multiplier ScratchModeManager.BrushSizeMagnification and its
 * one-decimal label in step with the slider, and lets the up and down arrow keys move the slider
 * by 0.1 with a select sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class BrushSizeSlider : MonoBehaviour
{
    const float VALUE = 0.1f;
    [SerializeField] AudioSource selectSE;
    Slider brushSizeSlider;
    Text numOfBrushSize_txt;
    void Start()
    {
        brushSizeSlider = GetComponent<Slider>();
        numOfBrushSize_txt = gameObject.transform.Find("NumberOfBrushSize_txt").gameObject.GetComponent<Text>();
        numOfBrushSize_txt.text = brushSizeSlider.value.ToString("N1");
        ScratchModeManager.BrushSizeMagnification = brushSizeSlider.value;
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.UpArrow))
        {
            ValueChanged_Shortcutkey(VALUE);
        }
        else if(Input.GetKeyDown(KeyCode.DownArrow))
        {
            ValueChanged_Shortcutkey(-VALUE);
        }
        
    }
    /// <summary>
    /// Only moves the slider; the multiplier and the label are updated only by ValueChanged.
    /// </summary>
    public void ValueChanged_Shortcutkey(float value)
    {
        brushSizeSlider.value += value;
        selectSE.Play();
    }
    public void ValueChanged()
    {
        ScratchModeManager.BrushSizeMagnification = brushSizeSlider.value;
        numOfBrushSize_txt.text = brushSizeSlider.value.ToString("N1");
    }
}
