/*
 * Shows or hides the assigned heat map canvas to match the toggle and plays the sound on the
 * Select_SE object each time the toggle changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeatMapToggle : MonoBehaviour
{
    Toggle toggle;
    AudioSource selectSE;
    public GameObject HeatMapCanvas;
    void Start()
    {
        toggle = GetComponent<Toggle>();
        selectSE = GameObject.Find("Select_SE").GetComponent<AudioSource>();
    }
    void Update()
    {
    }
    public void ToggleChanged()
    {
        if (toggle.isOn)
        {
            HeatMapCanvas.SetActive(true);
        }
        else if (toggle.isOn == false)
        {
            HeatMapCanvas.SetActive(false);
        }
        selectSE.Play();
    }
}
