/*
 * Fires toward the mouse cursor at most once every 0.05 s until the TimeKeeper reports time-up.
 * The shared ShooterAtackService picks the mode: Bullet spawns a prefab and pushes it at the
 * cursor, while Pointer raycasts under the cursor and bursts any Target it hits. A Target that
 * enters this object's trigger is destroyed here with an effect and counted by TargetCrashConter.
 */
using UnityEngine;

namespace Preserve_Tower {
  public class ShooterObjectController : MonoBehaviour {
    [SerializeField]
    private GameObject bullet_Prefab;
    /// <summary>
    /// One-time force on each bullet's Rigidbody. The direction is normalized first, so the
    /// distance to the cursor does not change the bullet's speed.
    /// </summary>
    private const float injection_Speed = 500f;
    private DeltaTime delta;
    /// <summary>
    /// Shots also happen at most once per frame. For example, at 60 fps about 0.0167 s builds up
    /// per frame, so a shot fires roughly every third frame.
    /// </summary>
    private const float interval_Time = 0.05f;
    private Camera mainCamera;
    private TimeKeeper timeKeeper;

    private SoundEffect soundEffect_Shot;
    private AudioSource this_Audiosouce;
    [SerializeField]
    private AudioClip clip_Shot;
    [SerializeField]
    private GameObject hitEffect_Shooter;
    ShooterAtackService atackService;

    void Start() {
      mainCamera = Camera.main;
      this_Audiosouce = GetComponent<AudioSource>();
      soundEffect_Shot = new SoundEffect(this_Audiosouce, clip_Shot);
      delta = new DeltaTime(0f);
      timeKeeper = GameObject.FindObjectOfType<TimeKeeper>();
      atackService = GameObject.FindObjectOfType<ShooterAtackService>();
    }

    void Update() {
      if (timeKeeper.Get_IsTimeup) return;

      delta = delta.AddDeltaTime();
      if (delta.GetValue < interval_Time) return; //  interval立たないなら処理しない。

      // クリック座標を取得しカメラの表示するmain_World座標に変換する。
      var cursor_point = Input.mousePosition;
      var main_World_CursorPoint = mainCamera.ScreenToWorldPoint(cursor_point);
      main_World_CursorPoint.z = 0f; //  オブジェクトと同じ奥行き座標に変換しておかないと-10掛かって画面外に飛んで行く。

      Shoot(main_World_CursorPoint);
      // The timer restarts at zero after each shot, so time past 0.05 s is not carried into the
      // next interval.
      delta = delta.Reset();
    }

    void Shoot(Vector3 cursor_point) {
      switch(atackService.This_AtackType){
        case ShooterAtackService.AtackType.Bullet:
        soundEffect_Shot.Play();
        var shot_Pos = this.transform.localPosition;
        var shot_direction = cursor_point - shot_Pos;
        var new_bullet = GameObject.Instantiate(bullet_Prefab, shot_Pos, Quaternion.identity);
        new_bullet.GetComponent<Rigidbody>().AddForce(shot_direction.normalized * injection_Speed);
        break;

        case ShooterAtackService.AtackType.Pointer:
          RaycastHit hit;
          // Pointer mode casts its own ray from the raw mouse position and does not use the
          // flattened point.
          var ray = mainCamera.ScreenPointToRay(Input.mousePosition);
          var did_hit_somting = Physics.Raycast(ray, out hit);
          if(did_hit_somting) {
            var hit_game_object = hit.collider.gameObject;
            if(hit_game_object.tag != "Target") return;
            hit_game_object.GetComponent<TargetBreackController>().Burst();
          }
        break;
      }
    }

    void OnTriggerEnter(Collider other) {
      if(other.gameObject.tag == "Target") {
        var crashpoint = other.ClosestPointOnBounds(this.transform.position);
        GameObject.Instantiate(hitEffect_Shooter, crashpoint, Quaternion.identity);

        var target_crashCoutner = GameObject.FindObjectOfType<TargetCrashConter>();
        target_crashCoutner.AddCount();

        Destroy(other.gameObject);
      }
    }
  }
}
