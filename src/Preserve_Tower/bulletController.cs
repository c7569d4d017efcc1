using UnityEngine;

namespace Preserve_Tower {
  public class bulletController : MonoBehaviour {
    [SerializeField]
    private GameObject burstEffectObject;
    // Start is called before the first frame update
    void Start() {}

    // Update is called once per frame
    void Update() {}

    /// <summary>
    /// Removes a bullet once no camera renders it, so missed shots do not pile up.
    /// </summary>
    void OnBecameInvisible() {
      Destroy(gameObject);
    }
  }
}
