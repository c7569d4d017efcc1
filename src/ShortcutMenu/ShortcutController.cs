using UnityEngine;
using UnityEngine.UI;

namespace ShortcutMenu
{
	public class ShortcutController : MonoBehaviour
	{
		#region SerializeField

		[SerializeField] AudioSource SE_Audio;
		[SerializeField] Button ok_Button;
		#endregion

		#region Callback

		// Use this for initialization
		void Start ()
		{
			// Hides this object's Canvas, plays the sound and sets timeScale to 1. A Canvas must
			// be on the same GameObject.
			ok_Button.onClick.AddListener (() =>
			{
				SE_Audio.Play ();
				GetComponent <Canvas> ().enabled = false;
				Time.timeScale = 1f;
				return;
			});
		}

		// Update is called once per frame
		void Update ()
		{
		}

		#endregion
	}
}
