/*
 * Runs the start countdown on the CountDown_txt label from elapsed scaled time, plays the
 * countdown voice once, and sets ScratchModeManager.ScratchFlag to allow scratching before
 * removing itself.
 */
using UnityEngine;
using UnityEngine.UI;
public class CountDownText : MonoBehaviour
{
    AudioSource CountDownVoice;
    Text countDowntxt;
    bool oneShot;
    float time;
    float countTime;
    // Use this for initialization
    void Start()
    {
        oneShot = false;
        CountDownVoice = GameObject.Find("CountDownVoice").GetComponent<AudioSource>();
        countDowntxt = GameObject.Find("CountDown_txt").GetComponent<Text>();
        countDowntxt.text = "3";
        time = 0;
        countTime = 4;
    }
	
	// Update is called once per frame
	void Update ()
    {
        time += Time.deltaTime;

        // countTime falls from 4: the voice starts at 3 while the label still shows "3", "2" and
        // "1" follow, "Start!" shows from 0 to -1, and at -1 the object is destroyed, about five
        // seconds in.
        countTime = 4 - time;

        if (countTime <= 3 && oneShot == false)
        {
            CountDownVoice.Play();
            oneShot = true;
        }
        else if (countTime > 1 && countTime <= 2)
        {
            countDowntxt.text = "2";
        }
        else if (countTime > 0 && countTime <= 1)
        {
            countDowntxt.text = "1";
        }
        else if (countTime <= 0 && countTime > -1)
        {
            countDowntxt.text = "Start!";
            ScratchModeManager.ScratchFlag = true;
        }
        else if (countTime <= -1)
        {
            countDowntxt.text = "";
            Destroy(gameObject);
        }
        

        
    }
}
