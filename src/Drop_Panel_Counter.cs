using UnityEngine;

public class Drop_Panel_Counter : MonoBehaviour
{
    //ターゲットを撃ち落とした時に加算される
    public static int Counter;
    // Start is called before the first frame update
    void Start()
    {
        // Counter is static, so it is reset here when this object starts.
        Counter = 0;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each target reaching this panel is counted once and then destroyed, so it cannot be counted
    /// again.
    /// </summary>
    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Target")
        {
            Counter++;
            Destroy(coll.gameObject);
        }
    }
}
