/*
 * Holds the current attack type, Bullet or Pointer, in a plain read-write property that starts as
 * Pointer.
 */
using UnityEngine;
/// <summary>
/// Shot,Justをどちらの攻撃方法にするか切り替えるサービス
/// </summary>
public class ShooterAtackService : MonoBehaviour
{
    public enum AtackType
    {
        Bullet,
        Pointer
    }

    public AtackType This_AtackType {
        get { return this_AtackType; }
        set { this_AtackType = value; } 
    }

    AtackType this_AtackType = AtackType.Pointer;

}
