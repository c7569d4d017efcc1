/*
 * Copies the toggle's on state into the shared ScratchModeManager.antiAliasing flag, which
 * PaintController.Draw reads to give stroke edges half-transparent pixels.
 */
using UnityEngine;
using UnityEngine.UI;
public class AntiAliasingToggle : MonoBehaviour
{
    Toggle toggle;
    void Start()
    {
        toggle = GetComponent<Toggle>();
    }
    void Update()
    {
    }
    public void ValueChanged()
    {
        if (toggle.isOn)
        {
            ScratchModeManager.antiAliasing = true;
        }
        else if (toggle.isOn == false)
        {
            ScratchModeManager.antiAliasing = false;
        }
    }
}
