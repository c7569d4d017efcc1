// Stand-in for the iTween asset: Hash and ShakePosition only.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 origin, amount;
    float endTime;

    public static Hashtable Hash(params object[] args)
    {
        var h = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
        return h;
    }

    /// <summary>x, y (, z) までの幅で time 秒揺らし、元の位置に戻す</summary>
    public static void ShakePosition(GameObject target, Hashtable args)
    {
        var shake = target.AddComponent<iTween>();
        shake.origin = target.transform.localPosition;
        shake.amount = new Vector3(Get(args, "x"), Get(args, "y"), Get(args, "z"));
        shake.endTime = Time.time + (args.ContainsKey("time") ? Get(args, "time") : 1f);
    }

    static float Get(Hashtable args, string key) => args.ContainsKey(key) ? System.Convert.ToSingle(args[key]) : 0f;

    void Update()
    {
        if (Time.time >= endTime)
        {
            transform.localPosition = origin;
            Destroy(this);
            return;
        }
        // Each frame jumps to a new random offset of full size here, while iTween's own shake
        // shrinks toward its end.
        transform.localPosition = origin + new Vector3(Random.Range(-amount.x, amount.x), Random.Range(-amount.y, amount.y), Random.Range(-amount.z, amount.z));
    }
}
