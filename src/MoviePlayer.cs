/*
 * Plays the VideoPlayer on this object with its first audio track routed through an AudioSource,
 * shows its frames in a RawImage and toggles pause on each Fire1 press.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.UI;

public class MoviePlayer : MonoBehaviour
{
    private VideoPlayer mPlayer;
    public RawImage rImage;
    private bool check;
    
    // Start is called before the first frame update
    void Start()
    {
        mPlayer = GetComponent<VideoPlayer>();
        mPlayer.audioOutputMode = VideoAudioOutputMode.AudioSource;
        mPlayer.EnableAudioTrack(0, true);
        mPlayer.Play();
        
    }

    // Update is called once per frame
    void Update()
    {
        // The texture stays null until playback has produced frames, so it is polled every frame
        // and check limits the assignment to once.
        if(mPlayer.texture != null && check == false)
        {
            Debug.Log("Set");
            rImage.texture = mPlayer.texture;
            check = true;
        }

        if (Input.GetButtonDown("Fire1"))
        {
            if (mPlayer.isPlaying)
            {
                mPlayer.Pause();
            }
            else
            {
                mPlayer.Play();
            }
        }
    }
}
