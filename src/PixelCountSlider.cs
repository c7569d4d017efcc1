/*
 * Turns the erased share of the black cover into the slider value and a percentage label, and
 * fires each progress event once: a time at each 10% step up to 80%, the 90% celebration, and the
 * clear at 99.9%, which also stops scratching.
 */
using UnityEngine;
using UnityEngine.UI;

public class PixelCountSlider : MonoBehaviour
{
    Slider slider;
    int maxPixel;
    bool clearFlag;
    bool is_High_Percentage;
    bool[] is_Value_Parcent = new bool[8];
    Text percentageText;
    PaintController paintController;
    ScratchModeManager scratchModeManager;
    void Start()
    {
        slider = GetComponent<Slider>();
        clearFlag = false;
        percentageText = transform.Find("Label").gameObject.GetComponent<Text>();
        paintController = FindObjectOfType<PaintController>();
        scratchModeManager = FindObjectOfType<ScratchModeManager>();
        for(int i = 0; i < is_Value_Parcent.Length; i++)
        {
            is_Value_Parcent[i] = false;
        }
    }
    void Update()
    {
        // maxPixel comes from PaintController.NumberOfBlackPixel; the block is skipped while every
        // pixel still counts as black.
        if (maxPixel != ScratchModeManager.BlackPixelCounter)
        {
            // e.g. 360000 total with 90000 left gives 0.75 and "75%". Half-transparent edge pixels
            // still count as black.
            slider.value = (maxPixel - ScratchModeManager.BlackPixelCounter) / (float)maxPixel;
            percentageText.text = (slider.value * 100).ToString("N0") + "%";
            for (int i = 0; i < is_Value_Parcent.Length; i++)
            {
                // Index i stands for (i+1) times 10%; several steps can fire in one frame after a
                // large jump.
                if (slider.value >= (i + 1) * 0.1f && is_Value_Parcent[i] == false)
                {
                    is_Value_Parcent[i] = true;
                    scratchModeManager.Pass_Value_Parcent(i);
                }
            }
            if(slider.value >= 0.9f && is_High_Percentage == false)
            {
                is_High_Percentage = true;
                paintController.Pass_Hight_Value_Parcent();
                scratchModeManager.Set_High_Percent();
            }
            if (slider.value >= 0.999f && clearFlag == false)
            {
                ScratchModeManager.ScratchFlag = false;
                ScratchModeManager.ClearFlag = true;
                Debug.Log("Clear!");
                paintController.Clear();
                clearFlag = true;
            }
            Debug.Log(slider.value);
        }
    }

    public void NumberOfBlackPixel(int n)
    {
        maxPixel = n;
    }
}
