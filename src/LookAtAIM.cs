using UnityEngine;

/// <summary>
/// The target object points to an Empty object
/// </summary>
public class LookAtAIM : MonoBehaviour {
  [SerializeField]
  [Tooltip("AIM's Position")]
    private Transform AIMPos;

  // Start is called before the first frame update
  void Start() { }

  // Update is called once per frame
  void Update() => transform.LookAt (AIMPos);
}
