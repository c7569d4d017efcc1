/*
 * Holds the enemy size, speed, colour, spawn range, attack type and background chosen on the
 * settings screen, and hands them to the gameplay scene. Setting UIs call the Set methods. Size
 * and speed are also saved with SaveGame, and Load restores them at Start and passes them to the
 * size and speed button components. Start subscribes SceneLoaded, which detaches itself on the
 * next scene load. Only when that scene is named Preserve_Tower does it find
 * TargetObjectGeneration, ShooterAtackService and InGame_BackGround and push the stored values
 * into them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Preserve_Tower;
using BayatGames.SaveGameFree;

public class Asteroid_PropatyDate : MonoBehaviour
{
    //サイズのデータ
    private Vector3 target_Size;
    /// <summary>
    /// setting_Size is the enum choice that gets saved, and target_Size is the scale vector derived
    /// from it in SetTargetSize.
    /// </summary>
    private Size setting_Size;
    //スピードのデータ
    private float target_Speed;
    private Speed setting_Speed;
    //出現色のデータ
    private EnemyColor target_Color;
    //出現範囲
    Pop_Range Pop_Range;
    //攻撃タイプのデータ
    ShooterAtackService.AtackType setting_AtackType;
    // 背景データ
    BackGroundColorInterface.BaseItem setting_Background;

    //シーンイベント追加
    private bool Is_Adding_Event;

    // 敵のサイズのデータ
    private const float short_size = 0.5f;
    private const float middle_size = 1f;
    private const float large_size = 1.5f;
    /// <summary>
    /// Each Size maps to a uniform scale: S gives (0.5, 0.5, 0.5), M gives (1, 1, 1) and L gives
    /// (1.5, 1.5, 1.5).
    /// </summary>
    public enum Size { S, M, L }
    const string TargetSize_Key = "TargetSize";

    //　敵の速さのデータ
    private const float low_speed = 0.002f;
    private const float middle_speed = 0.004f;
    private const float high_speed = 0.006f;
    /// <summary>
    /// Each Speed maps to one float: Low 0.002, Middle 0.004 and High 0.006, so High is three times
    /// Low.
    /// </summary>
    public enum Speed { Low, Middle, High }
    const string TargetSpeed_Key = "TargetSpeed";

    public Size GetSize()
    {
        return setting_Size;
    }

    void Start()
    {
        if(!Is_Adding_Event)
        {
            SceneManager.sceneLoaded += SceneLoaded;
        }
        Load();
    }

    #region 敵のサイズ
    /// <summary>
    /// SceneLoaded時の敵のサイズを設定
    /// </summary>
    /// <param name="size"></param>
    public void SetTargetSize(Size size)
    {
        // target_Size changes only for the three defined values. The enum itself is then persisted
        // under TargetSize_Key so Load can restore it on the next Start.
        setting_Size = size;
        switch (setting_Size)
        {
            case Size.S:
                target_Size = new Vector3(short_size, short_size, short_size);
                break;
            case Size.M:
                target_Size = new Vector3(middle_size, middle_size, middle_size);
                break;
            case Size.L:
                target_Size = new Vector3(large_size, large_size, large_size);
                break;
        }
        SaveGame.Save<Size>(TargetSize_Key, setting_Size);
    }
    #endregion

    #region 敵の速さ
    /// <summary>
    /// SceneLoaded時の敵の速さを設定
    /// </summary>
    /// <param name="speed"></param>
    public void SetEnemySpeed(Speed speed)
    {
        // The same pattern as SetTargetSize applies: target_Speed is derived from the enum, and
        // the enum is saved under TargetSpeed_Key.
        setting_Speed = speed;
        switch (setting_Speed)
        {
            case Speed.Low:
                target_Speed = low_speed;
                break;
            case Speed.Middle:
                target_Speed = middle_speed;
                break;
            case Speed.High:
                target_Speed = high_speed;
                break;
        }
        SaveGame.Save<Speed>(TargetSpeed_Key, setting_Speed);
    }
    #endregion

    #region　敵の出現色の設定
    /// <summary>
    /// 敵の出現色を設定する
    /// </summary>
    /// <param name="enemyColor"></param>
    public void SetEnemyColor(EnemyColor enemyColor)
    {
        target_Color = enemyColor;
    }
    #endregion

    #region　敵の出現位置を設定する
    /// <summary>
    /// 敵の出現位置を設定
    /// </summary>
    /// <param name="pop_range"></param>
    public void Set_PopRange(Pop_Range pop_range)
    {
        this.Pop_Range = pop_range;
    }
    #endregion

    #region 攻撃タイプを設定する
    /// <summary>
    /// 攻撃タイプを設定する
    /// </summary>
    /// <param name="atackType"></param>
    public void Set_AtackType(ShooterAtackService.AtackType atackType)
    {
        setting_AtackType = atackType;
    }
    #endregion

    #region 背景を設定する
    /// <summary>
    /// 背景を設定する
    /// </summary>
    public void Set_BackGround(BackGroundColorInterface.BaseItem background_item)
    {
        setting_Background = background_item;
    }
    #endregion

    private void SceneLoaded(Scene nextScene, LoadSceneMode mode)
    {
        // The settings scene is gone after any load, so each instance handles only the next one.
        SceneManager.sceneLoaded -= SceneLoaded;
        if(nextScene.name != "Preserve_Tower")
        {
            return;
        }

        // These lookups expect one of each component in the Preserve_Tower scene. The values sent
        // are whatever the Set methods last stored, and because the handler has already detached,
        // later changes are not forwarded.
        TargetObjectGeneration targetObjectGeneration = FindObjectOfType<TargetObjectGeneration>();
        ShooterAtackService shooterAtackService = FindObjectOfType<ShooterAtackService>();
        InGame_BackGround inGame_BackGround = FindObjectOfType<InGame_BackGround>();
        targetObjectGeneration.Set_TargetSize(target_Size);
        targetObjectGeneration.Set_TargetSpeed(target_Speed);
        targetObjectGeneration.Set_TargetColor(target_Color);
        targetObjectGeneration.Set_PopRange(this.Pop_Range);
        shooterAtackService.This_AtackType = setting_AtackType;
        inGame_BackGround.Set_BackGround(setting_Background);

        Is_Adding_Event = true;
    }

    public void Load()
    {
        // A missing save falls back to Size.L or Speed.Low. Each restored value is handed to its
        // button component, which must be present in the current scene.
        setting_Size = SaveGame.Load<Size>(TargetSize_Key, Size.L);
        FindObjectOfType<EnemyScallInterface>().ScallButtonEvent(setting_Size);
        setting_Speed = SaveGame.Load<Speed>(TargetSpeed_Key, Speed.Low);
        FindObjectOfType<EnemySpeedInterface>().SpeedButtonEvent(setting_Speed);
    }
}
