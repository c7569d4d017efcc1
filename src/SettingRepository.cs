/*
 * Stores general settings in an XML file next to the game's data folder. Awake and Load create the
 * file with default values when it is missing. Save and Load open the file, find the child element
 * named after a GeneralSetting value, and write or read its text as a string. Every call reloads
 * the whole file from disk.
 */
using System.IO;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class SettingRepository : MonoBehaviour
{
    public enum GeneralSetting
    {
        /// <summary>
        /// None has no element in the generated file, so Element finds nothing for it in Save or
        /// Load.
        /// </summary>
        None,
        GazeTraceEnable,
        GazeTraceTime,
        GazeTraceWidth,
        GazeTraceColor,
        GazeView,
        GazeViewImageNumber

    }

    private const string SavePath = @"/../YOUR_RESOURCES/Settings/GeneralSetting.xml";

    const string Player = "General";

    private void Awake()
    {
        Check_ExitFile(Application.dataPath + SavePath);
    }
    private static void Check_ExitFile(string path)
    {
        // Directory.Exists is given the file path, not a folder. CreateDirectory on the parent
        // folder does nothing if that folder already exists.
        if (!Directory.Exists(path)) Directory.CreateDirectory(Path.GetDirectoryName(path));

        if (!File.Exists(path))
        {
            Generation(path);
        }
    }

    /// <summary>
    /// 指定したフルパスにセーブデータを生成する
    /// </summary>
    /// <param name="full_path"></param>
    public static void Generation(string full_path)
    {
        new XDocument(new XDeclaration("1.0", "utf-8", "true"),
new XElement(Player,
new XElement(GeneralSetting.GazeTraceEnable.ToString(), 0),//視線測定ツールを表示するかどうか
new XElement(GeneralSetting.GazeTraceTime.ToString(), 3),//視線測定ツールの残留時間
new XElement(GeneralSetting.GazeTraceWidth.ToString(), 5),//視線測定ツールの太さ
new XElement(GeneralSetting.GazeTraceColor.ToString(), 1),//視線測定ツールの色
new XElement(GeneralSetting.GazeView.ToString(), false),//注視点を写真で表示するかどうか
new XElement(GeneralSetting.GazeViewImageNumber.ToString(), 0)//注視点での写真を何の画像にするか
            ))
.Save(full_path);
    }

    /// <summary>
    /// 任意の値の設定をセーブする
    /// </summary>
    /// <param name="setting"></param>
    /// <param name="to_value"></param>

    public static void Save(SettingRepository.GeneralSetting setting, string to_value)
    {
        string path = Application.dataPath + SavePath;
        XElement xElement = XElement.Load(path);
        // The element name comes from the enum's ToString, so renaming a member stops older files
        // from matching it.
        xElement.Element(setting.ToString()).Value = to_value;
        xElement.Save(path);
    }

    /// <summary>
    /// 任意の値の設定をロードする
    /// </summary>
    /// <param name="setting"></param>
    public static string Load(SettingRepository.GeneralSetting setting)
    {
        string path = Application.dataPath + SavePath;
        Check_ExitFile(path);
        XElement xElement = XElement.Load(path);
        return xElement.Element(setting.ToString()).Value;
    }
}
