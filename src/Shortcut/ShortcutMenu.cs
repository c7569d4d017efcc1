/*
 * The close button of this pause canvas sets timeScale back to 1, hides the canvas and plays its
 * sound. The Canvas and the AudioSource must sit on the same GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Shortcut
{
	public class ShortcutMenu : MonoBehaviour
	{

		#region Serialize

		[SerializeField] Button Close_Button;
		#endregion
		#region Variable

		Canvas this_Canvas;
		AudioSource this_Audiosouce;
		#endregion

		#region Callback

		void Start ()
		{
			this_Canvas = GetComponent <Canvas> ();
			this_Audiosouce = GetComponent <AudioSource> ();

			Close_Button.onClick.AddListener (() =>
			{
				Close_Menu ();return;
			});
		}

		void Update ()
		{
		}

		#endregion

		void Close_Menu ()
		{
			Time.timeScale = 1;
			this_Canvas.enabled = false;
			this_Audiosouce.Play ();
		}
	}
}
