/*
 * Tints a bitmap toward a fill color by editing its ARGB pixel bytes in place through raw
 * pointers. 颜色叠加 hands an Image through a PictureBox to BlendBitmap and returns it, and the pixel
 * alpha byte is never changed.
 */
using System.Drawing;
using  System.Drawing.Imaging;

namespace ImageTool
{
    public class ImageTool
    {
        // 颜色叠加
        public static unsafe void BlendBitmap(Bitmap Bmp, Color FillColor, int Opacity = 255)//位图
        {
            // The pointer code below assumes four bytes per pixel, and UnlockBits must follow to
            // release the buffer.
            BitmapData TemData = Bmp.LockBits(new Rectangle(0, 0, Bmp.Width, Bmp.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);//提交到内存
            int tW = Bmp.Width, tH = Bmp.Height, TemX, TemY, tA, tR, tG, tB, TemA, Tem_R, Tem_G, Tem_B;
            TemA = Opacity; Tem_B = FillColor.B; Tem_G = FillColor.G; Tem_R = FillColor.R;
            for (TemY = 0; TemY < tH; TemY++)
            {
                // Stride may include row padding, so each row starts from Scan0 rather than
                // continuing from the end of the last row.
                byte* pixel = (byte*)TemData.Scan0 + TemY * TemData.Stride;
                for (TemX = 0; TemX < tW; TemX++)
                {
                    tR = *(pixel + 0);
                    tG = *(pixel + 1);
                    tB = *(pixel + 2);
                    tA = *(pixel + 3);
                    // When both are opaque each byte becomes the fill value, e.g. 100 +
                    // (200-100)*255/255 = 200.
                    if (tA == 255 && TemA == 255)//都不透明时直接用透明度混合颜色
                    {
                        *(pixel + 0) = (byte)(tR + (Tem_B - tR) * TemA / 255);
                        *(pixel + 1) = (byte)(tG + (Tem_G - tG) * TemA / 255);
                        *(pixel + 2) = (byte)(tB + (Tem_R - tB) * TemA / 255);
                    }
                    else//非不透明时
                    {
                        // Example: tA=128 and Opacity=128 give TemCol 64, so byte 100 with fill
                        // 200 becomes (12800+25600-6400)/255 = 125.
                        int TemCol = tA * TemA / 255;
                        *(pixel + 0) = (byte)((tR * tA + Tem_B * TemA - TemCol * tR) / 255);
                        *(pixel + 1) = (byte)((tG * tA + Tem_G * TemA - TemCol * tG) / 255);
                        *(pixel + 2) = (byte)((tB * tA + Tem_R * TemA - TemCol * tB) / 255);
                    }
                    pixel += 4;
                }
            }
            Bmp.UnlockBits(TemData);//解除绑定
        }

        /// <summary>
        /// 图片颜色叠加，透明度设置
        /// </summary>
        /// <param name="image">图片</param>
        /// <param name="color">颜色</param>
        /// <param name="alpha">透明度</param>
        /// <returns></returns>
        public static Image 颜色叠加(Image image, Color color, int alpha)
        {
            //绘制盒子
            var pb = new System.Windows.Forms.PictureBox();
            pb.Image = image;
            // The cast requires a Bitmap, and its pixels are changed in place.
            BlendBitmap((Bitmap)pb.Image, color, alpha);
            pb.Invalidate();
            Image newImage = pb.Image;
            pb.Dispose();
            return newImage;
        }
    }
}
