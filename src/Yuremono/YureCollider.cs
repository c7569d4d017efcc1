using UnityEngine;

namespace Yuremono
{
	/// <summary>
	/// 衝突判定してくれる、分身コライダー
	/// </summary>
	public class YureCollider : MonoBehaviour {
		//----Public : Inspector入力用------------
		[Tooltip("コライダーの半径")]
		public float radius = 0.5f;			// ☆コライダーの半径.

		//----Methods : メソッド-------------------

		// Gizmos（選択時のみ表示）の表示
		void OnDrawGizmosSelected() {
			Gizmos.color = Color.green;
			// Only radius is read by YureBone. The sphere centre is this transform's world
			// position, and scale does not change the radius.
			Gizmos.DrawWireSphere(transform.position, radius);	// ☆このスクリプトを付けたオブジェクトを中心に、radiusと中心からの距離が同じ点を線表示する。
		}

		// 当たり判定を実際に判定するのは、ボーン側。→コライダーの「球」計算はボーン側に記載されている。
		// このスクリプトでは半径の変数を公開しているだけである。
	}
}
