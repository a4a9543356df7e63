/*
 * Tints the image file named on the command line and shows the result in a window of the image's
 * size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsFormsApplication1
{
    static class Program
    {
        /// <summary>
        ///  应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Expects a path, an HTML color such as #FF0000 and an integer opacity; missing or bad
            // arguments throw.
            Image image = ImageTool.ImageTool.颜色叠加(Image.FromFile(args[0]), ColorTranslator.FromHtml(args[1]), int.Parse(args[2]));
            var form = new Form { ClientSize = image.Size };
            form.Controls.Add(new PictureBox { Image = image, Dock = DockStyle.Fill });
            Application.Run(form);
        }
    }
}
