/*
 * Renders gaze points into ARGB pixel arrays and writes them as PNGs with System.Drawing under
 * YOUR_RECORD, one level above the data folder. Calc can write a heat map, a line trail and a
 * trail over a heat map, each built from scratch. HeatPixels adds a cone-shaped weight per point
 * and scales by the peak, LinePixels joins consecutive points with 3-pixel-wide strokes, and Save
 * copies rows into a locked bitmap. Input y grows upward while bitmap rows grow downward, so y is
 * flipped.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace HeatMap_Calc
{
    /// <summary>
    /// 視線データからヒートマップ画像と軌跡画像を作るクラス。
    /// GazeView のワーカースレッドからも呼ばれるので Unity の API は dataPath 以外使わない。
    /// </summary>
    public class Calc_Class
    {
        /// <summary>
        /// points: 画面座標 (y は上向き), size: 画像の幅と高さ, count: 使うデータ数, n: 半径 = size[1] / n,
        /// heatmap / line / both: 作る画像, name: ファイル名 (YOUR_RECORD からの相対), last: 使わない
        /// </summary>
        public void Calc(int[,] points, int[] size, int count, int n, bool heatmap, bool line, bool both, string name, string last)
        {
            int width = size[0], height = size[1];
            string folder = UnityEngine.Application.dataPath + "/../YOUR_RECORD/";
            string path = folder + name;
            // Creating the directory of the full path also creates any subfolders inside name.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // count is clamped to the rows in points; zero or less draws nothing and yields fully
            // transparent images.
            count = Math.Min(count, points.GetLength(0));

            if (heatmap)
            {
                Save(HeatPixels(points, width, height, count, n), width, height, path + "_HM.png");
            }
            if (line)
            {
                Save(LinePixels(points, width, height, count), width, height, path + "_Line.png");
            }
            if (both)
            {
                // ヒートマップの上に軌跡を重ねる
                int[] hm = HeatPixels(points, width, height, count, n);
                // Both images are computed again here rather than reused from the branches above.
                int[] ln = LinePixels(points, width, height, count);
                for (int i = 0; i < hm.Length; i++)
                {
                    // Any non-zero trail pixel replaces the heat-map pixel beneath it.
                    if (ln[i] != 0) hm[i] = ln[i];
                }
                Save(hm, width, height, path + "_HM_Line.png");
            }
        }

        //各点のまわりの円 (半径 height / n) を足し合わせて、冷たい色から熱い色に塗る
        static int[] HeatPixels(int[,] points, int width, int height, int count, int n)
        {
            float[] sum = new float[width * height];
            // The radius is height / n with a floor of 1: height 1080 and n 20 give 54.
            int r = Math.Max(1, height / n);
            float max = 0;
            for (int p = 0; p < count; p++)
            {
                // The flip maps y = 0 to the bottom row, height - 1, for example row 1079 when
                // height is 1080.
                int cx = points[p, 0], cy = height - 1 - points[p, 1];
                for (int y = Math.Max(0, cy - r); y <= Math.Min(height - 1, cy + r); y++)
                {
                    for (int x = Math.Max(0, cx - r); x <= Math.Min(width - 1, cx + r); x++)
                    {
                        int dx = x - cx, dy = y - cy;
                        // The square loop is clipped to the image, and this test keeps only pixels
                        // inside the circle.
                        if (dx * dx + dy * dy > r * r) continue;
                        // 中心ほど高い
                        float v = sum[y * width + x] += 1f - (float)Math.Sqrt(dx * dx + dy * dy) / (r + 1);
                        // The weight is 1 - d / (r + 1), so with r = 54 the centre adds 1 and the
                        // rim (d = 54) adds about 0.018. Every pixel inside gets a positive share,
                        // and max tracks the highest total.
                        if (v > max) max = v;
                    }
                }
            }
            int[] argb = new int[width * height];
            for (int i = 0; i < sum.Length; i++)
            {
                // Pixels no point reached stay 0, which is fully transparent.
                if (sum[i] <= 0) continue;
                argb[i] = HeatColor(sum[i] / max);
            }
            return argb;
        }

        //0 (青) → 1 (赤)、少ないところは薄く
        static int HeatColor(float rate)
        {
            // Hue runs from 240 (blue) at rate 0 down to 0 (red) at rate 1, split into 60-degree
            // sectors. At rate 0.5, h = 2 and f = 0, giving pure green.
            float h = (1f - rate) * 240f / 60f;
            int i = (int)h;
            float f = h - i;
            int up = (int)(255 * f), down = (int)(255 * (1 - f));
            int red, green, blue;
            switch (i)
            {
                case 0: red = 255; green = up; blue = 0; break;
                case 1: red = down; green = 255; blue = 0; break;
                case 2: red = 0; green = 255; blue = up; break;
                // Sector 3 fades green out over blue, and i = 4 happens only at rate 0, giving
                // pure blue.
                default: red = 0; green = i == 3 ? down : 0; blue = 255; break;
            }
            // Alpha runs from 96 at rate 0 to 255 at rate 1, so sparse areas stay see-through.
            int alpha = 96 + (int)(159 * rate);
            // The channels are packed as AARRGGBB, matching Format32bppArgb; alphas above 127 make
            // the int negative, which is the same bit pattern.
            return alpha << 24 | red << 16 | green << 8 | blue;
        }

        //視線の動きを線でつなぐ
        static int[] LinePixels(int[,] points, int width, int height, int count)
        {
            int[] argb = new int[width * height];
            // The trail colour is opaque cyan in that same layout.
            int color = unchecked((int)0xFF00FFFF);
            for (int p = 0; p < count; p++)
            {
                int x0 = points[p, 0], y0 = height - 1 - points[p, 1];
                // The last point pairs with itself, so it draws a single 3 x 3 dot.
                int x1 = points[Math.Min(p + 1, count - 1), 0], y1 = height - 1 - points[Math.Min(p + 1, count - 1), 1];
                // Taking the longer axis as the step count moves at most one pixel per axis per
                // step: (0, 0) to (10, 4) takes 10 steps.
                int steps = Math.Max(Math.Abs(x1 - x0), Math.Abs(y1 - y0));
                for (int s = 0; s <= steps; s++)
                {
                    int x = steps == 0 ? x0 : x0 + (x1 - x0) * s / steps;
                    int y = steps == 0 ? y0 : y0 + (y1 - y0) * s / steps;
                    // Each step stamps a 3 x 3 block, clipped at the image edges.
                    for (int oy = -1; oy <= 1; oy++)
                    {
                        for (int ox = -1; ox <= 1; ox++)
                        {
                            int px = x + ox, py = y + oy;
                            if (px >= 0 && py >= 0 && px < width && py < height) argb[py * width + px] = color;
                        }
                    }
                }
            }
            return argb;
        }

        static void Save(int[] argb, int width, int height, string path)
        {
            using (var bmp = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                BitmapData data = bmp.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                {
                    // Rows are copied one at a time because Stride can include padding beyond
                    // width * 4 bytes.
                    Marshal.Copy(argb, y * width, data.Scan0 + y * data.Stride, width);
                }
                bmp.UnlockBits(data);
                bmp.Save(path, ImageFormat.Png);
            }
        }
    }
}
