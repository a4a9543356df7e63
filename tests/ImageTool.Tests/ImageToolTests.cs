/*
 * Checks the colour-overlay routine on a 2×2 bitmap with only pixel (1,1) set, then runs the
 * application's entry point on a saved PNG and reads the pixel it displays.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class ImageToolTests
{
    static Bitmap Pixel(Color c)
    {
        var bmp = new Bitmap(2, 2, PixelFormat.Format32bppArgb);
        bmp.SetPixel(1, 1, c);
        return bmp;
    }

    [Fact]
    public void OpaqueAtFullOpacityTakesFillInPlace()
    {
        var bmp = Pixel(Color.FromArgb(255, 0, 100, 200));
        var result = ImageTool.ImageTool.颜色叠加(bmp, Color.FromArgb(200, 100, 0), 255);
        // At opacity 255 the routine returns the bitmap it was given.
        Assert.Same(bmp, result);
        Assert.Equal(Color.FromArgb(255, 200, 100, 0), bmp.GetPixel(1, 1));
    }

    [Fact]
    public void TranslucentMixesAndKeepsAlpha()
    {
        var bmp = Pixel(Color.FromArgb(128, 0, 100, 200));
        var result = (Bitmap)ImageTool.ImageTool.颜色叠加(bmp, Color.FromArgb(200, 100, 0), 128);
        // Source alpha 128 survives the overlay; only colour channels change.
        Assert.Equal(Color.FromArgb(128, 100, 75, 50), result.GetPixel(1, 1));
    }

    [Fact]
    public void MainShowsImageWithColourLaidOver()
    {
        var path = Path.GetTempFileName() + ".png";
        Pixel(Color.FromArgb(255, 0, 100, 200)).Save(path, ImageFormat.Png);
        Color shown = Color.Empty;
        // Fires once the message loop idles, so the form and its PictureBox exist; closing the
        // form lets the entry point return.
        EventHandler idle = (s, e) =>
        {
            var form = Application.OpenForms[0];
            shown = ((Bitmap)((PictureBox)form.Controls[0]).Image).GetPixel(1, 1);
            form.Close();
        };
        Application.Idle += idle;
        // Unhooking in finally keeps the handler out of later tests, even if the entry point
        // throws.
        try
        {
            Assembly.Load("WindowsFormsApplication1").EntryPoint
                .Invoke(null, new object[] { new[] { path, "Blue", "255" } });
        }
        finally { Application.Idle -= idle; }
        Assert.Equal(Color.FromArgb(255, 0, 0, 255), shown);
    }
}
