/*
 * Drives the brush dialog through an OpenedDialog helper. Each test paints strokes at given
 * points, clicks items it looks up by name, and checks single pixels, either on the painted layer
 * or on the result of Host.Render over the picture. The tests cover how far stamps reach, painting
 * with no brush, the Mask and Colour modes, undo, redo and reset with 800 ms between snapshots,
 * size presets, rendering limited to a rectangle, zoom sizing, and undo after painting over an
 * undone stroke.
 */
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using CustomBrushesMini.Controls;
using PaintDotNet;
using Xunit;

public class DialogTests
{
    /// <summary>
    /// ToColor followed by ToArgb gives back the packed pixel as an int, so assertions compare
    /// plain ints. An opaque red pixel gives 0xFFFF0000, and a fully transparent one gives 0.
    /// </summary>
    private static int At(Surface surface, int x, int y)
    {
        return surface[x, y].ToColor().ToArgb();
    }

    [Fact]
    public void StrokeLandsUnderThePointerAndOKRendersItOverThePicture()
    {
        using (OpenedDialog opened = new OpenedDialog())
        {
            opened.Stroke(new Point(50, 100), new Point(150, 100));
            Surface result = opened.ClickOKAndRender();

            // Size 80 stamps reach 40 pixels around the stroke.
            Assert.Equal(OpenedDialog.Red, At(result, 50, 100));
            // This point is 20 pixels below the stroke's end, inside the 40-pixel reach.
            Assert.Equal(OpenedDialog.Red, At(result, 150, 120));
            // This point is 90 pixels above the stroke, outside the reach.
            Assert.Equal(OpenedDialog.White, At(result, 100, 10));
            Assert.Equal(OpenedDialog.White, At(result, 195, 195));
        }
    }

    [Fact]
    public void WithNoBrushesADragPaintsNothing()
    {
        using (OpenedDialog opened = new OpenedDialog(withBrush: false))
        {
            opened.Stroke(new Point(50, 100), new Point(150, 100));
            // 0 is a fully transparent pixel, so nothing was painted here.
            Assert.Equal(0, opened.Painted(100, 100));
        }
    }

    [Fact]
    public void MaskModePaintsThePrimaryColourWhereColourModeKeepsTheBrushColours()
    {
        using (OpenedDialog opened = new OpenedDialog())
        {
            opened.Stroke(new Point(50, 50));
            ((ToolStripComboBox)opened.Item("Colour")).SelectedItem = "Mask";
            opened.Stroke(new Point(150, 150));

            // Changing the mode does not repaint the earlier stamp, which keeps the brush's own
            // colour.
            Assert.Equal(OpenedDialog.Red, opened.Painted(50, 50));
            Assert.Equal(OpenedDialog.Blue, opened.Painted(150, 150));
        }
    }

    [Fact]
    public void UndoRedoAndResetMoveThroughTheSnapshots()
    {
        using (OpenedDialog opened = new OpenedDialog())
        {
            opened.Stroke(new Point(50, 50));
            // Snapshots are taken at most once every 800 ms.
            Thread.Sleep(850);
            opened.Stroke(new Point(150, 150));

            // Undo removes only the second stroke.
            opened.Item("Undo").PerformClick();
            Assert.Equal(OpenedDialog.Red, opened.Painted(50, 50));
            Assert.Equal(0, opened.Painted(150, 150));

            opened.Item("Redo").PerformClick();
            Assert.Equal(OpenedDialog.Red, opened.Painted(150, 150));

            // Reset clears the layer. The Undo that follows brings back the state from before the
            // reset, so Reset is itself a step in the history.
            opened.Item("Reset").PerformClick();
            Assert.Equal(0, opened.Painted(50, 50));
            opened.Item("Undo").PerformClick();
            Assert.Equal(OpenedDialog.Red, opened.Painted(150, 150));
        }
    }

    [Fact]
    public void SizePresetSetsTheBrushSizeAndAPresetOutOfRangeThrows()
    {
        using (OpenedDialog opened = new OpenedDialog())
        {
            ToolStripNumericUpDown sizeBox = (ToolStripNumericUpDown)opened.Item("80");
            // This is the first preset menu item; the next assertion expects 20, the first value
            // the dialog passes to SetPresets.
            sizeBox.NumericUpDownControl.ContextMenu.MenuItems[0].PerformClick();
            Assert.Equal(20, opened.Canvas.BrushInfo.BrushSize);

            opened.Stroke(new Point(100, 100));
            // At size 20 a stamp reaches 10 pixels, so a point 5 pixels from the centre is painted
            // and a point 15 pixels away is not.
            Assert.Equal(OpenedDialog.Red, opened.Painted(105, 100));
            Assert.Equal(0, opened.Painted(115, 100));
        }

        ToolStripNumericUpDown box = new ToolStripNumericUpDown();
        box.Maximum = 100;
        box.SetPresets(new decimal[] { 500 });
        // Assert.Throws matches the exact type, so this expects a plain Exception and not a
        // subclass.
        Assert.Throws<System.Exception>(() => box.NumericUpDownControl.ContextMenu.MenuItems[0].PerformClick());
    }

    [Fact]
    public void RenderChangesOnlyTheGivenRectanglesAndNothingWithoutAPaintedImage()
    {
        using (OpenedDialog opened = new OpenedDialog())
        {
            // Rendering after Cancel, before any painting, leaves the picture unchanged.
            opened.Item("Cancel").PerformClick();
            Surface result = Host.Render(opened.Effect, opened.Dialog.EffectToken, opened.Picture, new Rectangle(0, 0, 200, 200));
            Assert.Equal(OpenedDialog.White, At(result, 100, 100));

            opened.Stroke(new Point(50, 100), new Point(150, 100));
            opened.Item("OK").PerformClick();
            // The rectangle covers x from 0 to 99. Both points below lie on the stroke, but only x
            // = 99 is inside the rectangle and shows red.
            result = Host.Render(opened.Effect, opened.Dialog.EffectToken, opened.Picture, new Rectangle(0, 0, 100, 200));
            Assert.Equal(OpenedDialog.Red, At(result, 99, 100));
            Assert.Equal(OpenedDialog.White, At(result, 100, 100));
        }
    }

    [Fact]
    public void ZoomShowsTheWholeWidthThatTenDoesNotDivide()
    {
        using (OpenedDialog opened = new OpenedDialog(805, 5))
        {
            ((TrackBar)opened.Canvas.Controls.Find("zoomControl", true)[0]).Value = 20;
            Control imageCanvas = opened.Canvas.Controls.Find("imageCanvas", true)[0];
            // Zoom 20 is twice 1:1, so 805 * 20 / 10 = 1610 and 5 * 20 / 10 = 10. Dividing 805 by
            // 10 first in whole numbers would give 80 * 20 = 1600.
            Assert.Equal(new Size(1610, 10), imageCanvas.Size);
        }
    }

    [Fact]
    public void UndoAfterUndoAndPaintGoesBackOneStroke()
    {
        using (OpenedDialog opened = new OpenedDialog())
        {
            opened.Stroke(new Point(50, 50));
            Thread.Sleep(850);
            opened.Stroke(new Point(150, 50));
            opened.Item("Undo").PerformClick();
            Thread.Sleep(850);
            opened.Stroke(new Point(100, 150));
            // The second Undo removes only the stroke painted after the first Undo. The stroke
            // undone earlier stays gone, and the first stroke stays.
            opened.Item("Undo").PerformClick();

            Assert.Equal(OpenedDialog.Red, opened.Painted(50, 50));
            Assert.Equal(0, opened.Painted(150, 50));
            Assert.Equal(0, opened.Painted(100, 150));
        }
    }
}
