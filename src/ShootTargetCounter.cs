/*
 * Shows a defeat count in a TextMeshPro text. Start creates a Counter at 0, and each AddCount
 * replaces it with a new Counter one higher; the Counter constructor writes Defeat : n to the
 * text, so the display updates whenever an instance is built.
 */
using UnityEngine;
using TMPro;

/// <summary>
/// ShootTargetの撃墜スコアをテキスト表示するためのクラス
/// </summary>
public class ShootTargetCounter : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI text_Counter;
    const int startShootTargetValue = 0;

    Counter targetCounter;

    private class Counter
    {
        private TextMeshProUGUI text_Counter;
        private int Count;

        public int Get_ShootTargetNumber
        {
            get { return Count; }
        }

        public Counter(int count, TextMeshProUGUI text_counter)
        {
            if (text_counter == null)
            {
                Debug.LogError("text_conterがnullです。");
            }

            if (count < 0)
            {
                Debug.LogError("numberが負の値です");
            }

            this.Count = count;
            this.text_Counter = text_counter;
            ApplyUI();
        }

        private void ApplyUI()
        {
            text_Counter.text = "Defeat : " + this.Count.ToString();
        }

    }

    void Start()
    {
        targetCounter = new Counter(startShootTargetValue, text_Counter);
    }

    public void AddCount()
    {
        // For example a count of 2 yields a new Counter of 3 and the text Defeat : 3.
        int nextValue = (targetCounter.Get_ShootTargetNumber) + 1;
        targetCounter = new Counter(nextValue, text_Counter);
    }
}
