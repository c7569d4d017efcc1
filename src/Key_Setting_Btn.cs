using UnityEngine;
using UnityEngine.UI;

public class Key_Setting_Btn: MonoBehaviour {
  /// <summary>
  /// Key Setting Canvas
  /// </summary>
  public GameObject Key_Setting_Canvas;
  /// <summary>
  /// count is odd while the canvas is shown. It is set back to 0 whenever the canvas closes, so the
  /// next click always opens it.
  /// </summary>
  private int count;
  private float timer;
  private bool fade_Canvas;

  // Start is called before the first frame update
  void Start()
  {
    count = 0;
    timer = 0;
    Key_Setting_Canvas.SetActive(false);
    fade_Canvas = false;
}

  // Update is called once per frame
  void Update() {
    if (fade_Canvas) {
      timer += Time.deltaTime;
      // An opened canvas closes by itself after 3 seconds.
      if (timer >= 3 ) {
        Key_Setting_Canvas.SetActive(false);
        fade_Canvas = false;
        timer = 0;
        count = 0;
      }
    }
  }

  /// <summary>
  /// assign event("Key Setting Btn")
  /// </summary>
  public void Click() {
    ++count;
    if (count % 2 == 1) {
      Key_Setting_Canvas.SetActive(true);
      fade_Canvas = true;
    } else if (count % 2 == 0) {
      Key_Setting_Canvas.SetActive(false);
      fade_Canvas = false;
      count = 0;
    }
  }
}
