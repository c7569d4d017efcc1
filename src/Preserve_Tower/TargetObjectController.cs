/*
 * Moves its target in a straight line toward the object tagged ShootingObject every frame. Init
 * must supply the Target data before the first Update, because movement reads its speed.
 */
using UnityEngine;

namespace Preserve_Tower {
  public class TargetObjectController : MonoBehaviour {
    private GameObject shooting_Object;
    Target targetData;

    void Start() {
      shooting_Object = GameObject.FindGameObjectWithTag("ShootingObject");
    }

    void Update() {
      MoveToShootingObject();
    }

    public void Init(Target target_date) {
      targetData = target_date;//  ターゲットの初期化
      this.transform.localScale = targetData.Size;
      this.GetComponent<Renderer>().material.color = targetData.Color;

      //  エミッションの色付け
      var renderer = GetComponent<MeshRenderer>();
      // Emission is enabled so the target glows in its own color.
      renderer.material.EnableKeyword("_EMISSION");
      renderer.material.SetColor("_EmissionColor", targetData.Color);
    }

    private void MoveToShootingObject() {
      var target = this.gameObject;
      var now_Position = target.transform.localPosition;
      var shooting_Position = shooting_Object.transform.localPosition;

      // Speed is a distance per frame, not per second: Speed 0.1 at 60 fps covers 6 units a
      // second. MoveTowards stops at the goal without overshooting.
      var next_Position = Vector3.MoveTowards(now_Position, shooting_Position, targetData.Speed);
      target.transform.localPosition = next_Position;
    }
  }
}
