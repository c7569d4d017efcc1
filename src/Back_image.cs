using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;//PointerHandlerを使うのに必須



/// <summary>
/// Stays invisible until hovered, then shows at 30% alpha as a highlight.
/// </summary>
public class Back_image : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{

    private Image this_image;

    // Start is called before the first frame update
    void Start()
    {
        this_image = GetComponent<Image>();
        //画像の透明化
        this_image.color = new Color(1, 1, 1, 0);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        this_image.color = new Color(1, 1, 1, 0.3f);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        this_image.color = new Color(1, 1, 1, 0);
    }
}
