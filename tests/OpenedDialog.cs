using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CustomBrushesMini.Controls;
using PaintDotNet;
using PaintDotNet.Effects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The brush dialog as the host opens it, over a white picture, with blue as the primary colour
/// and an opaque red 20 x 20 brush in a new brushes folder.
/// </summary>
public sealed class OpenedDialog : IDisposable
{
    public static readonly int Red = Color.FromArgb(255, 0, 0).ToArgb();
    public static readonly int Blue = Color.FromArgb(0, 0, 255).ToArgb();
    public static readonly int White = Color.FromArgb(255, 255, 255).ToArgb();

    private readonly string userData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    public readonly Effect Effect;
    public readonly Surface Picture;
    public readonly EffectConfigDialog Dialog;
    public readonly Canvas Canvas;
    private readonly Control imageCanvas;

    public OpenedDialog(int width = 200, int height = 200, bool withBrush = true)
    {
        Picture = new Surface(width, height);
        for (int y = 0; y < height; y++)
            for (int x = 0; x < width; x++)
                Picture[x, y] = ColorBgra.FromUInt32((uint)White);
        string brushes = Path.Combine(userData, "CustomBrushesMini", "Brushes");
        Directory.CreateDirectory(brushes);
        if (withBrush)
        {
            using (Bitmap brush = new Bitmap(20, 20))
            {
                using (Graphics g = Graphics.FromImage(brush))
                    g.Clear(Color.FromArgb(Red));
                brush.Save(Path.Combine(brushes, "square.png"));
            }
        }
        Effect = Host.CreateEffect(Color.FromArgb(Blue), userData);
        Dialog = Host.OpenDialog(Effect, Picture);
        Dialog.Show();
        Canvas = Dialog.Controls.OfType<Canvas>().Single();
        imageCanvas = Canvas.Controls.Find("imageCanvas", true).Single();
    }

    public ToolStripItem Item(string text)
    {
        return Dialog.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(i => i.Text == text);
    }

    /// <summary>
    /// Moves the pointer to the first point, drags with the left button through the others and
    /// releases, as the canvas sees a user's stroke.
    /// </summary>
    public void Stroke(params Point[] points)
    {
        Mouse("OnMouseMove", MouseButtons.None, points[0]);
        Mouse("OnMouseDown", MouseButtons.Left, points[0]);
        foreach (Point point in points.Skip(1))
            Mouse("OnMouseMove", MouseButtons.Left, point);
        Mouse("OnMouseUp", MouseButtons.Left, points[points.Length - 1]);
    }

    private void Mouse(string handler, MouseButtons buttons, Point point)
    {
        typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(imageCanvas, new object[] { new MouseEventArgs(buttons, 1, point.X, point.Y, 0) });
    }

    public int Painted(int x, int y)
    {
        return Canvas.CanvasImage[x, y].ToColor().ToArgb();
    }

    /// <summary>
    /// Clicks OK and renders the token over the picture, as the host does.
    /// </summary>
    public Surface ClickOKAndRender()
    {
        Item("OK").PerformClick();
        Assert.Equal(DialogResult.OK, Dialog.DialogResult);
        return Host.Render(Effect, Dialog.EffectToken, Picture, new Rectangle(Point.Empty, Picture.Size));
    }

    public void Dispose()
    {
        Dialog.Dispose();
        Directory.Delete(userData, true);
    }
}
