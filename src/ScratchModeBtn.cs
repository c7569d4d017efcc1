using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Same one-second hover trigger as Scene_Load, but sets the mode to 2 (Scratch) and loads
/// 2DModeScene.
/// </summary>
public class ScratchModeBtn : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    bool on_point_enter=false;
    float time = 0f;
    public Slider slider;
    public AudioClip Select_Se;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = time;
        if(on_point_enter){ time += Time.deltaTime; }
        else if(on_point_enter == false){ time = 0f; }
        // Fires once per second of dwell: time goes back to 0 after firing.
        if(time >= 1){ GetComponent<Button>().onClick.Invoke(); time = 0f; }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        on_point_enter = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        on_point_enter = false;
    }

    public void Load_Scene()
    {
        GetComponent<AudioSource>().PlayOneShot(Select_Se);
        Mode_Drop_Down.Mode = 2;
        SceneManager.LoadScene("2DModeScene");
    }
}
