/*
 * Describes one finished gaze recording by the paths of its CSV data file and its heat map and
 * line images, and loads them on demand. Get_GazePoints parses the CSV rows after the seven-line
 * header. The sprite getters read an image file into a Texture2D and wrap it in a Sprite. Nothing
 * is cached, so each call reads the file again.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Globalization;


/// <summary>
/// 視線検査の時に生成するヒートマップを読み込むのに使われるクラス
/// </summary>
public class HeatMapClass
{
    public HeatMapClass(string datefilepath, string hm_filepath, string line_filepath)
    {
        this.DateFilePath = datefilepath;
        this.HM_FilePath = hm_filepath;
        this.Line_FilePath = line_filepath;
    }

    public string DateFilePath { get; private set; }
    public string HM_FilePath { get; private set; }
    public string Line_FilePath { get; private set; }

    /// <summary>
    /// 視線のポイントを取得する
    /// </summary>
    /// <returns></returns>
    public Vector2[] Get_GazePoints()
    {
        var list = new List<Vector2>();

        // Rows 1 to 7 are the header. From row 8 on, fields 1 and 2 are parsed as x and y with
        // invariant culture, matching how GazeView_Asteroid writes them.
        int headercount = 7;
        int count = 0;

        using (StreamReader sr = new StreamReader(DateFilePath))
        {
            while (sr.Peek() >= 0)
            {
                string line = sr.ReadLine();

                count++;

                if (count > headercount)
                {
                    string[] values = line.Split(',');

                    // 配列valuesから、positionを取得しList追加
                    list.Add(new Vector2(float.Parse(values[1], CultureInfo.InvariantCulture), float.Parse(values[2], CultureInfo.InvariantCulture)));
                }
            }
        }

        return list.ToArray();
    }

    /// <summary>
    /// ヒートマップのスプライトを取得する
    /// </summary>
    /// <returns></returns>
    public Sprite Get_HMSprite()
    {
        return Get_Sprite(HM_FilePath);
    }

    /// <summary>
    /// 視線のラインスプライトを取得する
    /// </summary>
    /// <returns></returns>
    public Sprite Get_LineSprite()
    {
        return Get_Sprite(Line_FilePath);
    }

    /// <summary>
    /// ファイル名を指定して読み込む
    /// </summary>
    /// <param name="file_path"></param>
    /// <returns></returns>
    private Sprite Get_Sprite(string file_path)
    {
        Texture2D texture = Get_Texture(file_path);
        // The pivot Vector2.zero puts the sprite's origin at its bottom-left corner, and the rect
        // covers the whole texture.
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
    }

    /// <summary>
    /// テクスチャを取得する
    /// </summary>
    /// <returns></returns>
    private Texture2D Get_Texture(string file_path)
    {
        byte[] readbin = Get_Bytes(file_path);

        // Width and height are read as big-endian 4-byte integers from bytes 16 to 23. Each step
        // multiplies by 256 and adds the next byte, e.g. 00 00 07 80 gives 1920.
        int pos = 16; //　最初の16バイトはヘッダーのため飛ばす
        int width = 0;

        for (int i = 0; i < 4; i++)
        {
            width = width * 256 + readbin[pos++];
        }

        int height = 0;
        for (int i = 0; i < 4; i++)
        {
            height = height * 256 + readbin[pos++];
        }

        Texture2D texture = new Texture2D(width, height);
        // LoadImage decodes the whole file and resizes the texture to the image it contains, so
        // the size read above only sets the initial allocation.
        texture.LoadImage(readbin);
        return texture;
    }

    /// <summary>
    /// バイナリデータに変換
    /// </summary>
    /// <param name="file_path"></param>
    /// <returns></returns>
    private byte[] Get_Bytes(string file_path)
    {
        byte[] bytes;

        // ファイル読み込みストリームの生成
        using (BinaryReader reader = new BinaryReader(new FileStream(file_path, FileMode.Open, FileAccess.Read)))
        {
            // バイナリデータの読み込みと保存
            bytes = reader.ReadBytes((int)reader.BaseStream.Length);
        }

        return bytes;
    }
}
