/*
 * At Start, sizes this RectTransform from the height of the object named Option_Canvas, which must
 * exist and be active then or Find returns null.
 */
using UnityEngine;

public class ScrollBarAdjust : MonoBehaviour
{

    private float left;
    private float right;
    private float top;
    private float bottom;
    private float canvas_Height;
    private RectTransform this_transform;
    GameObject canvas;
    float origin_Width;
    float origin_Height;
    // Start is called before the first frame update
    void Start()
    {
        canvas = GameObject.Find("Option_Canvas");
        this_transform = GetComponent<RectTransform>();
        canvas_Height = canvas.GetComponent<RectTransform>().sizeDelta.y;
        left = -canvas_Height - 20;     
        right = -24;
        top = 20;
        bottom = canvas_Height - 20;
        // For a canvas height of 600, offsetMin is (-620, 580) and offsetMax is (-24, 20).
        this_transform.offsetMin = new Vector2(left, bottom);
        this_transform.offsetMax = new Vector2(right, top);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
