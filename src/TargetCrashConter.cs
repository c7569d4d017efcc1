/*
 * Counts crashes and shows the total as "Crash : n" in a TextMeshPro label. The count lives in an
 * immutable Counter. AddCount replaces it with a new Counter holding the old value plus one, and
 * that constructor refreshes the label.
 */
using UnityEngine;

public class TargetCrashConter : MonoBehaviour
{
    [SerializeField]
    private TMPro.TextMeshProUGUI text_Counter;
    private const int startCount = 0;

    private Counter crashCounter;

    // Start is called before the first frame update
    void Start()
    {
        crashCounter = new Counter(startCount, text_Counter);
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void AddCount()
    {
        // This reads the current counter, so Start must have created it first.
        crashCounter = new Counter(crashCounter.Get_Counter + 1, text_Counter);
    }

    private class Counter
    {
        TMPro.TextMeshProUGUI text_Counter;
        private int Count;

        public int Get_Counter
        {
            get
            {
                return Count;
            }
        }

        public Counter(int count, TMPro.TextMeshProUGUI text_counter)
        {
            // A null label or a negative count is only logged, and construction continues with the
            // given values.
            if(text_counter == null)
            {
                Debug.LogError("text_conterがnullです。");
            }
            if(count < 0)
            {
                Debug.LogError("numberが負の値です");
            }
            this.Count = count;
            text_Counter = text_counter;
            ApplyUI();
        }

        private void ApplyUI()
        {
            text_Counter.text = "Crash : " + Count;
        }
    }
}
