using System.Collections.Generic;
using UnityEngine;

namespace Yuremono
{
	/// <summary>
	/// 骨格を揺らすスプリングボーン・衝突判定用のコライダに関連する機能を持つクラス
	/// 配下のスプリングボーン（＝YureBone.cs）
	/// と衝突判定用コライダー（＝YureCollider.cs）を収集して保管し、
	/// 毎フレーム全てのスプリングボーンを更新する。
	/// </summary>
	public class YureManager : MonoBehaviour {
		// 衝突判定に使われる、自身の管理下にあるYureColliderのリストを返す。
		public List<YureCollider> GetColliders() {
			// Returns the live list, not a copy.
			return colliders;
		}

		// スプリングボーン
		public List<YureBone> springBones	= new List<YureBone>();
		// 衝突判定用コライダー
		private List<YureCollider> colliders= new List<YureCollider>();

		/// <summary>
		/// 初期処理(再帰)
		/// </summary>
		void Awake() {
			// Collects once at Awake, so bones or colliders added afterwards are never updated or
			// tested.
			SettingSpringSub(this.gameObject.transform);
		}


		/// <summary>
		/// 計算後処理
		/// </summary>
		protected virtual void LateUpdate () {
			// 全てのバネボーンを更新
			for (int i = 0; i < springBones.Count; i++) {
				// Runs after Update. Bones are collected depth-first, so a parent bone is updated
				// before its children and they see its new rotation.
				springBones [i].UpdateSpring ();	// 揺れ骨の力のかかり方はこの関数で計算される。
			}
		}

		/// <summary>
		/// ---- 再帰関数:初期処理 ----
		/// </summary>
		/// <param name="trm">対象になっている骨格</param>
		void SettingSpringSub(Transform trm) {
			// バネボーンをAdd
			YureBone[] bones = trm.GetComponents<YureBone>();				// 対象のTransformに付いているYureBoneを取得
			for(int j = 0; j < bones.Length; j++){							// 取得した数だけ回す
				springBones.Add(bones[j]);									// バネボーンをリストに追加
			}
			
			// コライダーを追加
			YureCollider[] cols = trm.GetComponents<YureCollider>();		// 対象のTransformに付いているYureColliderを取得
			for (int j = 0; j < cols.Length; j++) {							// 取得した数だけ回す
				colliders.Add(cols[j]);										// コライダーを記録
			}

			// Depth-first recursion sets the update order of springBones.
			for (int i = 0; i < trm.childCount; i++) {
				// 子階層
				SettingSpringSub(trm.GetChild(i));
			}
		}

	}
}
