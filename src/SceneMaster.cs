using UnityEngine;

/// <summary>
/// Must sit on an object moved by a CharacterController, because only its Move calls raise
/// OnControllerColliderHit.
/// </summary>
public class SceneMaster : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    //キャラクターを制御するスクリプトに追記：これが、衝突を検知する関数
    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        //タグで判定を行う
        if (hit.gameObject.tag == "SceneChanger")
        {
            print("SceneChanger_Detected");
            //衝突対象のオブジェクトからJumpSceneスクリプトを探し
            //ChangeScene()を呼び出す
            JumpScene target_scr = hit.transform.GetComponent<JumpScene>();
            // Tagged objects without a JumpScene are ignored.
            if (target_scr != null) target_scr.ChangeScene();
        }
    }
}
