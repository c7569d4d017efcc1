/*
 * Spawns target prefabs at a fixed interval on a circle around the shooting object until the
 * TimeKeeper reports time-up. Each target is built from the current speed, size and color, so the
 * public setters affect only targets spawned after the call. A coroutine started in Start sets the
 * color to red, then green, then blue, about ten seconds of frame time each. For each color it
 * asks GazeView_Asteroid to write a new timestamped CSV, and stops that output before the next
 * color starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Preserve_Tower
{
	public class TargetObjectGeneration : MonoBehaviour
	{
		#region Serialized

		[SerializeField] GameObject shooting_Object;
		[SerializeField] GameObject target_Object_Prefab;
		#endregion

		
		float targetObject_MoveSpeed = 0.01f;
		float generation_Interval = 0.5f; //出現間隔
		Vector3 target_Size = new Vector3 (1f, 1f, 1f);
		EnemyColor target_Color = new RandomEnemyColor ();
		Pop_Range pop_Range = new Pop_Range (5f);
		float deltaTime = 0;

		TimeKeeper timeKeeper;

		public static bool Is_TestMode { private get; set; } = false;
		public void Set_TargetSize (Vector3 target_size)
		{
			target_Size = target_size;
		}
		public void Set_TargetSpeed (float speed)
		{
			targetObject_MoveSpeed = speed;
		}
		public void Set_TargetColor (EnemyColor color)
		{
			target_Color = color;
		}
		public void Set_PopRange (Pop_Range pop_range)
		{
			this.pop_Range = pop_range;
		}
		void Start ()
		{
			// Update reads timeKeeper every frame, so a TimeKeeper must be in the scene when Start
			// runs.
			timeKeeper = FindObjectOfType <TimeKeeper> ();
			StartCoroutine (ColorChenge ());
		}
		void Update ()
		{
			if (timeKeeper.Get_IsTimeup)
			{
				return;
			}
			deltaTime += Time.deltaTime;
			if (deltaTime >= generation_Interval)
			{
				Generation_TargetObject ();
				// The counter is reset to zero rather than reduced by the interval, so overshoot
				// is dropped: at 0.52 s against 0.5 s, the extra 0.02 s is lost.
				deltaTime = 0;
			}
		}

		void Generation_TargetObject () //出現位置をランダムに決める
		{
			Vector3 generationPosition = Get_GenerationPostion ();
			Debug.Log (generationPosition);
			GameObject target_Object = Instantiate (target_Object_Prefab, generationPosition, Quaternion.identity);
			Target target = new Target (targetObject_MoveSpeed, target_Size, target_Color.Color);
			target_Object.GetComponent <TargetObjectController> ().Init (target);
		}

		Vector3 Get_GenerationPostion ()
		{
			// With range 5 and angle π/2, the target appears 5 units above the shooter's local
			// x,y, with z fixed at 0.
			float angle = Random.Range (0, Mathf.PI * 2);
			float rangeValue = pop_Range.Value;
			float x = shooting_Object.transform.localPosition.x + rangeValue * Mathf.Cos (angle);
			float y = shooting_Object.transform.localPosition.y + rangeValue * Mathf.Sin (angle);
			return new Vector3 (x, y, 0f);

		}

		IEnumerator ColorChenge ()
		{
			GazeView_Asteroid gazeView = FindObjectOfType <GazeView_Asteroid> ();
			string folder_path = Application.dataPath + "/../YOUR_RECORD/" + System.DateTime.Now.ToString ("yyyyMMdd_HHmmss");
			gazeView.FolderName = System.DateTime.Now.ToString ("yyyyMMdd_HHmmss");
			System.IO.Directory.CreateDirectory (folder_path);

			float color_chenge_span = 10f;
			float delta = 0f;
			var color_list = new List <SignalEnemyColor> ()
			{
				new SignalEnemyColor (Color.red,"Red"),
				new SignalEnemyColor (Color.green,"Green"),
				new SignalEnemyColor (Color.blue,"Blue"),
			};
			foreach (var color in color_list)
			{
				string filePath = folder_path + "/" + System.DateTime.Now.ToString ("yyyyMMdd_HHmmss") + "_" + color.Color_Name + ".csv";
				Set_TargetColor (color);
				gazeView.Start_OutputFile (filePath, color);
				while (true)
				{
					delta += Time.deltaTime;
					// delta adds up frame times until it passes 10, so each color lasts just over
					// ten seconds of scaled game time; this loop does not check time-up.
					if (delta > color_chenge_span)
					{
						break;
					}
					yield return null;
				}
				delta = 0f;
				// The output stops only after the wait, so each CSV covers one color's span; after
				// blue the coroutine ends and the color stays blue.
				gazeView.Stop_OutputFile ();
			}
		}
	}
}
