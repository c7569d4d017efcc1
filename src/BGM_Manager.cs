/*
 * Toggles background music on and off from a button click or the B key. Start colours the button
 * from the saved DontDestroyObject.BGM_Play value, where 0 is on and 1 is off. Clicked flips
 * Title_Manager.BGM_Play, mirrors it into that int and recolours the button. It then plays a click
 * sound, raises Title_Manager.BGM_Changed so the BGM script starts or stops the music, and saves
 * the int with SaveGame.
 */
using UnityEngine;
using UnityEngine.UI;
using BayatGames.SaveGameFree;
using UnityEngine.SceneManagement;

public class BGM_Manager : MonoBehaviour
{
    public AudioClip SE;
    bool awake;

    [SerializeField] private Image thisBtn_image;
    private Color onColor;
    private Color offColor;

    // Start is called before the first frame update
    void Start()
    {
        awake = false;

        //カラー情報を打ち込む
        onColor = new Color(1, 1, 1);
        // Any saved value other than 0 or 1 matches neither case below, so the button keeps the
        // colour it has in the scene.
        offColor = new Color(0.5f, 0.5f, 0.5f);

        //ロードしたセーブデータをもとにボタンの色を変化させる
        switch (DontDestroyObject.BGM_Play)
        {
            //On状態
            case 0:
                thisBtn_image.color = onColor;
                awake = true;
                break;
            //Off状態
            case 1:
                thisBtn_image.color = offColor;
                awake = true;
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.B))
        {
            Clicked();
        }
    }

    /// <summary>
    /// Clicked decides from Title_Manager.BGM_Play, not from the saved int, so the two must agree
    /// for the button colour and the saved value to stay in step.
    /// </summary>
    public void Clicked()
    {
        //OnをクリックしてOffの時
        if (Title_Manager.BGM_Play)
        {
            Title_Manager.BGM_Play = false;
            thisBtn_image.color = offColor;
            DontDestroyObject.BGM_Play = 1;
        }
        //OffをクリックしてOnの時
        else
        {
            Title_Manager.BGM_Play = true;
            thisBtn_image.color = onColor;
            DontDestroyObject.BGM_Play = 0;
        }

        //SE再生
        GetComponent<AudioSource>().PlayOneShot(SE);

        //変更されたことを教える必要がある
        Title_Manager.BGM_Changed = true;

        //bool値を保存
        SaveGame.Save<int>(DontDestroyObject.Key_BGM_Play, DontDestroyObject.BGM_Play);
    }
}
