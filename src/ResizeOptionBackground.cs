/*
 * Copies the option canvas's sizeDelta onto this RectTransform once at Start; later canvas resizes
 * are not followed.
 */
using UnityEngine;

public class ResizeOptionBackground : MonoBehaviour
{
    [SerializeField] private RectTransform optionCanvas;

    private RectTransform thisRect;

    void Start()
    {
        this.thisRect = GetComponent<RectTransform>();
        this.thisRect.sizeDelta = optionCanvas.sizeDelta;
    }

    void Update()
    {


    }
}
