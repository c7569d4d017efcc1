/*
 * Simulates one swinging bone as a point at its child's tip. YureManager's LateUpdate calls
 * UpdateSpring, which resets the bone to its initial local rotation and moves the tip using its
 * current and previous positions plus stiffness, drag and a constant force. It then pins the tip
 * to the rest length, pushes it out of the manager's collider spheres and rotates the bone toward
 * it. Awake finds the manager up the parent chain. Start records the child's direction, the
 * distance to the child and the initial tip. Both must run before the first update.
 */
using UnityEngine;

namespace Yuremono {
	/// <summary>
	/// 揺れるボーン1つに対して1つ付けるコンポーネント。
	/// 振り子物理演算で揺れ、毎フレーム親ボーンの回転を強制上書きする実装。
	/// </summary>
	public class YureBone : MonoBehaviour {
		//----Public : Inspector入力用------------
		[Tooltip("次のボーン")]
		public Transform child;				// ☆次のボーン（このボーンから生えているボーン）

		/// <summary>
		/// Added to a YureCollider's radius to give the contact distance; at 0, only the collider's
		/// radius counts.
		/// </summary>
		[Tooltip("衝突判定用の半径")]
		public float radius = 0.05f;		// ☆衝突判定用の半径（衝突しないなら0）

		/// <summary>
		/// Added each update as a displacement along the bone's rest direction, e.g. 0.01 units per
		/// call at the default.
		/// </summary>
		[Tooltip("ボーンが元の方向に伸びようとする力")]
		public float stiffnessForce = 0.01f;// ☆伸びようとする力（ボーンの戻りの強さ）

		/// <summary>
		/// The new tip is the current tip plus the last step times (1 - dragForce), so at 0.4 the
		/// tip keeps 60% of its previous motion.
		/// </summary>
		[Tooltip("揺れの減衰力")]
		public float dragForce = 0.4f;		// ☆回転の抑止力（大きいほど早く止まる）

		/// <summary>
		/// Added unchanged to the tip each update; YureWind overwrites it every LateUpdate.
		/// </summary>
		[Tooltip("常にボーンに掛かる力（重力など）")]
		public Vector3 springForce = new Vector3(0.0f, -0.0001f, 0.0f);
											// ☆ボーンに掛かる常時の力

		//----Private : プログラム内部計算用------
		private Vector3		boneAxis;		// ☆次のボーンの方向ベクトル（ローカル位置換算の正規化済みベクトル）
		/// <summary>
		/// This is a world-space distance measured once in Start; later changes to the hierarchy do
		/// not update it.
		/// </summary>
		private float		springLength;	// ☆自分と次のボーンの距離（長さ制約計算用）
		private Quaternion	localRotation;	// ☆ローカル回転の初期値（回転補正計算用）
		private Vector3		currTipPos;		// ☆今フレームの末端位置
		private Vector3		prevTipPos;		// ☆前フレームの末端位置（速度計算用）
		private YureManager	manager;		// ☆衝突判定用のコライダー及びバネボーンを保持するYureManager

		//----Methods : メソッド-------------------

		/// <summary>
		/// 初期計算.
		/// </summary>
		void Awake() {
			// 初期回転を保存しておき、揺れ計算中もローカルが常にこの値から計算されるように固定する処理に使う
			localRotation = transform.localRotation;

			// Managerコンポーネントを検索
			var trm = transform;						// ☆探索用の一時変数（自分自身から親へたどっていくために使う）
			YureManager man;							// ☆最終的にこのボーンを管理するYureManagerを格納する変数
			for (; ; ) {
				man = trm.GetComponent<YureManager>();	// ☆今見ているGameObjectにYureManagerがついているか確認する。
				if (man != null) break;					// ☆見つかったらそれを保持して検索終了

				trm = trm.parent;						// ☆親がいない＝最上位まで見ても見つからなかったと言うことなので
				if (trm == null) {						// 　当該オブジェクトにYureManagerがついていないことを警告を出して知らせる。
					Debug.LogError(gameObject.name + 	// 　（このスクリプトのコンポーネント付けられたオブジェクト名がgameObject.name）
						" : YureManagerが見つかりません。");
					break;
				}
			}
			// If neither this object nor any ancestor has a YureManager, manager stays null after
			// the error is logged.
			manager = man;								// ☆衝突判定用のコライダーやバネボーンを保持するYureManagerを保存
		}

		void OnDrawGizmos() {
			Gizmos.color = Color.yellow;
			// In edit mode Start has not run, so currTipPos is the zero vector and the sphere is
			// drawn at the world origin.
			Gizmos.DrawWireSphere(currTipPos, radius);	// ☆現在の末端位置を球体のGizmoで表示
		}

		/// <summary>
		/// 初期計算
		/// </summary>
		void Start() {
			// 次のボーンの方向ベクトル＝次のボーンのローカル位置を正規化したもの
			boneAxis = child.transform.localPosition.normalized;
			// 自分と次のボーンの距離＝自分のワールド座標と次のボーンのワールド座標間の距離を計算しておく
			springLength = Vector3.Distance(transform.position, child.position);
			// 末端位置初期値＝次ボーン位置を初期化に使用
			currTipPos = child.position;
			// Equal current and previous positions mean zero starting velocity, so the first step
			// moves the tip by the forces alone.
			prevTipPos = child.position;
		}

		/// <summary>
		/// 毎フレーム計算
		/// </summary>
		public void UpdateSpring() {
			// 前フレームの先端位置を保持
			Vector3 pt = prevTipPos;
			// 前回位置を更新
			prevTipPos = currTipPos;

			// ローカル回転を初期値に強制的に戻す。
			transform.localRotation = localRotation;

			// ---- ① 力を計算する ----
			// ボーンの姿勢方向
			Vector3 a = transform.rotation * boneAxis;
			// ボーンの初期方向へ再現するための力* 硬さ係数
			Vector3 res = a * stiffnessForce;
			// ------------☆ドラッグ力を加算:動きを抑える力
			res += (pt - currTipPos) * dragForce;
			// ------------☆重力・風などの一定の力を加算
			res += springForce;

			// 計算結果を、新しい位置に代入
			currTipPos = 2 * currTipPos - pt + res;

			// 長さ調整
			ResizeBone();

			// Colliders are handled in list order, and each push can move the tip relative to
			// colliders already checked.
			var list = manager.GetColliders();
			for (int i = 0; i < list.Count; i++) {
				float dist = Vector3.Distance(currTipPos, list[i].transform.position);	// 「このボーンの先端」と「コライダーの中心」の距離を調べる
				float col = radius + list[i].radius;									// ☆球と球が接触する距離を計算する。

				if (dist <= col) {														// このボーンの先端と、コライダーの距離が、接触距離以下になっているとき
					// のめり込んだ先端位置-コライダーの中心＝法線
					Vector3 n = currTipPos - list[i].transform.position;
					// n has length dist, so the tip moves (1 - dist/col) of it: with dist 0.44 and
					// col 0.55, it moves 0.088, out to 0.528, before ResizeBone restores the
					// length.
					currTipPos += n * (1 - dist / col);									//  「現在位置」を法線方向へ (1 - 距離/接触距離) だけ加算する　＝　外へ押し出す
					// 位置補正後に、「ボーンは、『中心位置からボーン長』ずつ離れていなければならない」ので調整する。
					ResizeBone();
				}
			}

			// 2点間の向きを求める・・・fromToRotation
			// 　現在のchildのlocalPositionの方向と、計算した先端位置の方向の間の回転
			Quaternion rot = Quaternion.FromToRotation(transform.TransformDirection(boneAxis), currTipPos - transform.position);
			// その結果を、現在の姿勢に適用する
			transform.rotation = rot * transform.rotation;
		}

		/// <summary>
		/// 先端位置が移動後にずれてしまった長さを、修正する処理
		/// </summary>
		void ResizeBone() {
			// 先端位置を、親からspringLengthだけ離れた位置に補正して
			// 骨格の長さを保つ
			Vector3 direction = currTipPos - transform.position;
			// Scales the offset to exactly springLength while keeping its direction: a tip 2 units
			// away with length 1 gets factor 0.5.
			currTipPos = direction * (springLength / direction.magnitude) + transform.position;
		}
	}
}
