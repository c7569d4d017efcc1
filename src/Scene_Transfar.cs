/*
 * Sets Mode_Drop_Down.Mode and then loads a scene. Mode 2 goes with the scratch and asteroid
 * scenes, 1 with panel mode and 0 with crush mode; both panel and crush mode load "MainScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scene_Transfar : MonoBehaviour
{
    [Tooltip("シーン名を入れて下さい")] const string SceneName_MainScene = "MainScene";
    [Tooltip("シーン名を入れて下さい")] const string SceneName_Scratch = "2DModeScene";
    [Tooltip("シーン名を入れて下さい")] const string SceneName_Asteroids = "Preserve_Tower";

    /// <summary>
    /// Mode is set before LoadScene so that the loaded scene can read it.
    /// </summary>
    public void Trance_Scratch()
    {
        Mode_Drop_Down.Mode = 2;
        SceneManager.LoadScene(SceneName_Scratch);
    }

    public void Trance_Asteroid()
    {
        Mode_Drop_Down.Mode = 2;
        SceneManager.LoadScene(SceneName_Asteroids);
    }

    public void Trance_PanelMode()
    {
        Mode_Drop_Down.Mode = 1;
        SceneManager.LoadScene(SceneName_MainScene);
    }

    public void Trance_CrushMode()
    {
        Mode_Drop_Down.Mode = 0;
        SceneManager.LoadScene(SceneName_MainScene);
    }
}
