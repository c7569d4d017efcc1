/*
 * Enemy color whose getter returns a new random pick from six fixed colors on every read; the int
 * Random.Range excludes its upper bound, so indices run 0 to 5.
 */
using UnityEngine;

/// <summary>
/// ランダムに敵の色を決定するクラス
/// </summary>
public class RandomEnemyColor : EnemyColor
{
    /// <summary>
    /// Materialに設定するための色
    /// </summary>
    public override Color Color
    {
        get
        {
            int randNum = Random.Range(0, Candidate_Color.Length);
            return Candidate_Color[randNum];
        }
    }

    /// <summary>
    /// 色の名前
    /// </summary>
    public override string Color_Name { get; } = "Random";

    private Color[] Candidate_Color = {Color.red, Color.blue, Color.green, Color.magenta, Color.cyan, Color.yellow };

}
