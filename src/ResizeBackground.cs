using UnityEngine;

public class ResizeBackground : MonoBehaviour
{
    public GameObject OptionCanvas;
    // Start is called before the first frame update
    void Start()
    {
        // Matches the option canvas size once at start; later canvas resizes are not followed.
        this.GetComponent<RectTransform>().sizeDelta = OptionCanvas.GetComponent<RectTransform>().sizeDelta;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
