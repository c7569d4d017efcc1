using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Animator and this component start disabled; pointer events still arrive and set the parameter,
/// which only takes effect once the Animator is enabled.
/// </summary>
public class ButtonAnimation : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        anim.enabled = false;
        enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        //ポインタが載ったときの処理
        Debug.Log("Mouse Enter.");
        anim.SetBool("OverMouse", true);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        //ポインタが外れたときの処理
        Debug.Log("Mouse Exit.");
        anim.SetBool("OverMouse", false);
    }
}
