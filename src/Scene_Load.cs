using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Hover-to-click button: staying over it for one second fires its onClick, leaving resets the
/// timer.
/// </summary>
public class Scene_Load : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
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
        // The slider shows progress, so its range should be 0 to 1 to fill exactly at firing time.
        slider.value = time;
        if(on_point_enter){ time += Time.deltaTime; }
        else if(on_point_enter == false){ time = 0f; }
        // time goes back to 0 after firing, so onClick fires once per second of dwell, not every frame.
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
        // Forces Mode_Drop_Down.Mode to 1 before MainScene, overriding any dropdown choice.
        Mode_Drop_Down.Mode = 1;
        SceneManager.LoadScene("MainScene");
    }
}
