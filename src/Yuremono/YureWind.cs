/*
 * Extends YureManager by turning wind settings into each managed bone's springForce before the
 * base update runs. When moreDynamic is set, Update sways the X force through a six-second cycle.
 * While the static strongWind flag is on, it flips X and Y between two extremes. LateUpdate scales
 * the current forces by Perlin noise and WindSpeed and writes the result to every bone.
 */
using UnityEngine;

namespace Yuremono
{
	/// <summary>
	/// 風で揺らすモード.
	/// </summary>
	public class YureWind : YureManager {


		//Inspectorから設定する風別
		[SerializeField]
		[Range(1f, 3f)]
		float WindSpeed = 1.7f;	//風の速さの調整
		[SerializeField]
		[Range(0.001f, 0.01f)]
		float noiseStrong = 0.004f;
		[SerializeField]
		[Range(-3f, 3f)]
		float WindForceX = 0;	//風の力 右
		[SerializeField]
		[Range(-3f, 3f)]
		public static float WindForceY = 0;	//風の力 上
		[SerializeField]
		[Range(-3f, 3f)]
		public static float WindForceZ = 0;	//風の力 手前

		[SerializeField]
		[Range(-3f, 3f)]
		float strongWindL = -2;	//風の力 右
		[SerializeField]
		[Range(-3f, 3f)]
		float strongWindR = 2;	//風の力 左
		[SerializeField]
		[Range(-3f, 3f)]
		float strongWindD = -2;	//風の力 下
		[SerializeField]
		[Range(-3f, 3f)]
		float strongWindU = 2;	//風の力 上
		[SerializeField]
		[Range(1f, 2f)]
		float WindCycle = 1f;	//風の切り替え時間
		public bool moreDynamic;

		//ダイナミック風

		float timer = 0f;
		float timer2 = 0f;
		float wfx;//WindForceX


		//強風
		public static bool strongWind;


		/// <summary>
		/// 計算前処理
		/// </summary>
		void Start () {
			//ダイナミック風
			wfx = WindForceX;//Windforceを可変するため、大元のWindForceを絶対値扱いにしてる。。WindForceはスイングする(0~WindForce)
			// The Inspector value is kept in wfx as the sway target, and the live X force starts
			// from zero.
			WindForceX = 0;

			//強風
			WindForceY = 0;
			WindForceZ = 0;
			// These statics are shared by every YureWind instance, and each instance's Start
			// resets them.
			strongWind = false;
		}

		/// <summary>
		/// 毎フレームの風の更新
		/// </summary>
		void Update () {
			//ひらひら(複雑な風
			if(moreDynamic == true){
				timer += Time.deltaTime;//時間で方向、強度を変えたい。
				if(timer >= 0 && 3 >timer){
					// Steps are per frame, not per second: going from 0 to 0.8 × 1.5 = 1.2 at
					// 0.002 takes 600 frames.
					WindForceX = Mathf.MoveTowards(WindForceX, wfx*0.8f, 0.002f);//WindForceを、風性質のwfx(初期値固定)の8割の値に近づける。
				}else if(timer >= 3 && 5>timer){
					WindForceX = Mathf.MoveTowards(WindForceX, -wfx*0.8f, 0.05f);//WindForceを、風性質のwfx(初期値固定)の8割のマイナス値に近づける。
				}else if(timer >= 5 && 6>timer){
					WindForceX = Mathf.MoveTowards(WindForceX, wfx, 0.1f);//WindForceを、初期値に少しずつ戻す。
				}else{
					// After 6 s the timer resets and the cycle starts again from the first phase.
					timer = 0;//風の流れ
				}
			}

			//強風
			if(strongWind == true){
				timer2 += Time.deltaTime;
				//一定時間で強風を切り替える。
				if(timer2 >= 0 && 0.1f * WindCycle > timer2){
					WindForceX = strongWindL;
					WindForceY = strongWindU;
				}
				else if(timer2 >= 0.1f * WindCycle && 0.2f * WindCycle > timer2){
					WindForceX = strongWindR;
					WindForceY = strongWindD;
				}
				else{
					timer2 = 0;//強風の流れ
				}
			}
		}

		/// <summary>
		/// 計算後処理
		/// </summary>
		protected override void LateUpdate () {
			// At defaults, noise 0.5 gives 0.5 × 0.004 = 0.002; with WindForceX 2 and WindSpeed
			// 1.7, the bone's x force becomes -0.0068.
			float noise = Mathf.PerlinNoise (Time.time*WindSpeed, 0f)*noiseStrong;
			//風を反映させにいく部分
			for (int i = 0; i < springBones.Count; i++) {		//全ての揺れ骨について回す
				// This replaces each bone's own springForce, including its default downward pull;
				// X and Z are negated.
				springBones [i].springForce = new Vector3(	//揺れ骨1つずつにWindを吹き込んでいく。
					noise*-WindForceX,						//この3つで風向きを制御する
					noise*WindForceY,
					noise*-WindForceZ)*WindSpeed;
			}
			// 風を入れた後で全ての揺れ骨を更新する
			base.LateUpdate ();
		}
	}
}
