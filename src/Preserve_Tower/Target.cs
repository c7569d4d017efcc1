/*
 * Immutable speed, scale and color for one target; a negative speed is logged as an error but
 * kept.
 */
using UnityEngine;

namespace Preserve_Tower {
  ///<summary>Targetのデータクラス</summary>
  public class Target {
    public float Speed { get; }
    public Vector3 Size { get; }
    public Color Color { get; }

    public Target(float speed, Vector3 size, Color target_color) {
      if(speed < 0f) Debug.LogError("Speed is minus!!");
      this.Speed = speed;
      this.Size = size;
      this.Color = target_color;
    }
  }
}
