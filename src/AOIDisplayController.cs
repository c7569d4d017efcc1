/*
 * Draws translucent UI panels under this object, one per SetPanel call. Each panel's size and
 * position come from an area given in screen pixels, scaled into the size of this object's
 * RectTransform. Each panel's Image is added to a list. Releasing the Space key shows or hides the
 * whole Canvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AOIDisplayController : MonoBehaviour
{
    List<Image> list_ImagePanel = new List<Image>();
    [SerializeField]
    GameObject Panel_Prefab;

    void Start()
    {
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            // Acts on key release, so holding Space flips the Canvas only once.
            GetComponent<Canvas>().enabled = !GetComponent<Canvas>().enabled;
        }
    }

    public void SetPanel(AOIErea erea, Color color)
    {
        GameObject panel = Instantiate(Panel_Prefab);
        panel.transform.parent = this.transform;
        panel.GetComponent<RectTransform>().sizeDelta = ResolutionToScreen(new Vector2(erea.Width, erea.Hight));
        // The area's pixel center is scaled the same way as its size, so panels keep their
        // relative layout on any screen size.
        panel.GetComponent<RectTransform>().anchoredPosition = ResolutionToScreen(erea.Center);
        panel.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        // Color takes 0-1 floats, so the alpha of 100 out of 255 is scaled down to tint the screen.
        panel.GetComponent<Image>().color = new Color(color.r, color.g, color.b, 100 / 255f);
        list_ImagePanel.Add(panel.GetComponent<Image>());
        Debug.Log(panel.GetComponent<Image>().color, panel);
    }

    /// <summary>
    /// Scales a pixel point by the ratio of this RectTransform's size to the screen size,
    /// separately per axis; for example, on a 1920-wide screen with a 960-wide parent, x = 384
    /// becomes 192.
    /// </summary>
    Vector2 ResolutionToScreen(Vector2 resolution_point)
    {
        Vector2 parentSize = GetComponent<RectTransform>().sizeDelta;
        float width = resolution_point.x / Screen.width * parentSize.x;
        float height = resolution_point.y / Screen.height * parentSize.y;
        return new Vector2(width, height);
    }
}
