using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enabled the charge gauge
/// </summary>
public class Guage_Enabled : MonoBehaviour {
  // Start is called before the first frame update
  void Start() { }

  // Update is called once per frame
  void Update() {
    // The charge gauge image shows only while the magazine is empty, that is while bullet_num is
    // exactly 0.
    if (Bullet_Set.bullet_num == 0) {
      GetComponent<Image>().enabled = true;
    } else if (Bullet_Set.bullet_num != 0) {
      GetComponent<Image>().enabled = false;
    }
  }
}
