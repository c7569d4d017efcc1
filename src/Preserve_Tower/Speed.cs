/*
 * Wraps a speed value; a negative value is logged as an error but still stored.
 */
using UnityEngine;

namespace Preserve_Tower {
  public class Speed {
    private float value;

    public Speed(float speed_value) {
      if(speed_value < 0f) Debug.LogError("Speed is minus.");
      value = speed_value;
    }

    public Speed Get_ZeroSpeed() {
      return new Speed(0f);
    }

    public float Get_Speed() {
      return value;
    }
  }
}
