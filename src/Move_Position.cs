using UnityEngine; 

/// <summary>
/// Moving right and left
/// </summary>
public class Move_Position : MonoBehaviour {
  /// <summary>
  /// constant
  /// </summary>
  private float constant_x;
  /// <summary>
  /// Elapsed time for the sine movement
  /// </summary>
  private float time_for_sin;
  private Transform this_transform;
  private Vector3 pos;
  /// <summary>
  /// Flag to start movement
  /// </summary>
  public static bool Move_flag;

  // Start is called before the first frame update
  void Start() {
    // The amplitude is 0.3 units either side of x = 0. With the time halved, one full swing takes
    // 4π, about 12.6 seconds.
    constant_x = 0.3f;
    time_for_sin = 0.0f;

    //vector setting
    this_transform = GetComponent<Transform> ();
    pos = this_transform.position;

    // Move_flag is static, so every instance shares it and each Start sets it to true again for
    // all of them.
    Move_flag = true;
  }

  // Update is called once per frame
  void Update() {
    if (Move_flag){
      time_for_sin += Time.deltaTime;
      // Only x is driven, and it moves around world 0 rather than around the starting x. y and z
      // stay at the start position.
      this_transform.position = new Vector3 (Mathf.Sin (time_for_sin / 2.0f) * constant_x, pos.y, pos.z);
    }

  }
}
