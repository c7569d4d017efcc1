/*
 * Destroys its target with an effect when it is hit, either by a bullet-tagged collision in Bullet
 * mode or by Burst from Pointer mode. Only Burst adds to ShootTargetCounter, so targets cleared at
 * time-up are not counted.
 */
using UnityEngine;

namespace Preserve_Tower {
  public class TargetBreackController : MonoBehaviour {
    [SerializeField]
    private GameObject hitEffect_Bullet;
    TimeKeeper timeKeeper;
    ShooterAtackService atackService;

    void Start() {
      timeKeeper = GameObject.FindObjectOfType<TimeKeeper>();
      atackService = GameObject.FindObjectOfType<ShooterAtackService>();
    }

    void Update() {
      // After time-up the object destroys itself, so the effect spawns once.
      if (!timeKeeper.Get_IsTimeup) return;
      GameObject.Instantiate(hitEffect_Bullet, this.transform.localPosition, Quaternion.identity);
      Destroy(this.gameObject);
    }

    void OnCollisionEnter(Collision collision) {
      if (atackService.This_AtackType != ShooterAtackService.AtackType.Bullet) return;
      if (collision.gameObject.tag == "bullet") {
        Destroy(collision.gameObject);
        Burst();
      }
    }

    public void Burst() {
      var local_Pos = this.transform.localPosition;
      GameObject.Instantiate(hitEffect_Bullet, local_Pos, Quaternion.identity);
      // Destroy takes effect at the end of the frame, so the counter update below still runs.
      Destroy(this.gameObject);
      var shootTargetCounter = GameObject.FindObjectOfType<ShootTargetCounter>();
      shootTargetCounter.AddCount();
    }
  }
}
