/*
 * Counter object handed across remoting boundaries as a proxy.
 */
using UnityEngine;

public class RemoteObject : System.MarshalByRefObject
{
    private int callCount = 0;

    public int GetCount()
    {
        return this.callCount;
    }


}
