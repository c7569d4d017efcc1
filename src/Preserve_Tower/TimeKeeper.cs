/*
 * Counts down a 30-second limit from scaled frame time and shows the whole seconds left on a
 * TextMeshPro label. When the elapsed time reaches the limit, it opens the gaze view UI and the
 * result canvas once. It also sets the flag that TargetObjectGeneration polls to stop spawning.
 */
using UnityEngine;
using TMPro;

namespace Preserve_Tower
{
	public class TimeKeeper : MonoBehaviour
	{
		public string[] GazeDateFiles { private get; set; }
		Count count;
		Count max_Count;
		const float limit_Time = 30f;
		float delta_time;

		GazeView gazeView;
		TargetObjectGeneration targetGeneration;
		bool is_Timeup=false;
		public bool Get_IsTimeup { get => is_Timeup;}
		#region Serialized

		[SerializeField] TextMeshProUGUI text_Count;
		#endregion
		Gravity_Center_Calculation gravity_Center;
		void Start ()
		{
			count = new Count (0);
			max_Count = new Count (limit_Time);
		}

		void Update ()
		{
			if (is_Timeup)
			{
				return;
			}
			delta_time = Time.deltaTime;
			count = count.Add (delta_time);
			if (count.Get_Value >= max_Count.Get_Value)
			{
				TimeUp ();
				return;
			}
			// "f0" rounds, so 29.6 s left shows "30s" and 0.4 s shows "0s"; on the time-up frame
			// the label is not updated.
			text_Count.text = (max_Count.Get_Value - count.Get_Value).ToString ("f0") + "s";
		}

		void TimeUp ()
		{
			FindObjectOfType <GazeViewUI> ().Open ();
			FindObjectOfType <ResultCanvasController> ().SetActive (true);
			is_Timeup = true;
		}
	}
}
