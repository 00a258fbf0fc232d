/*
 * Builds the brush-painting dialog and ties its tool strip to a Canvas. The constructor lists
 * image files from the brushes folder and the available brush modes, sets the size and speed
 * ranges, and routes every change through UpdateBrushInfo, which hands the canvas a new
 * BrushSettings. When the canvas loads, it gets the source picture as its background, an empty
 * layer of the same size to paint on, and a first undo snapshot. OK stores that layer in the
 * token; Cancel leaves the token untouched.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomBrushesMini.Controls;
using CustomBrushesMini.Helpers;
using PaintDotNet;
using PaintDotNet.Effects;

namespace CustomBrushesMini
{
    /// <summary>
    /// The brush dialog: a tool strip of brush, mode, size and speed above the canvas, which paints
    /// on a transparent layer over the picture. OK hands that layer to the token.
    /// </summary>
    public class CBDraw : EffectConfigDialog
    {
        private static readonly string[] BrushExtensions = { ".png", ".bmp", ".gif", ".jpg" };

        private readonly Canvas canvas = new Canvas();
        private readonly ToolStripComboBox brushList = new ToolStripComboBox();
        private readonly ToolStripComboBox modeList = new ToolStripComboBox();
        private readonly ToolStripNumericUpDown sizeBox = new ToolStripNumericUpDown();
        private readonly ToolStripNumericUpDown speedBox = new ToolStripNumericUpDown();
        private readonly ToolStripLabel updateLabel = new ToolStripLabel("A newer version is available.");

        public CBDraw()
        {
            // A new token for each dialog; OK_Click casts EffectToken back to this type.
            EffectToken = new CustomBrushesConfigToken();
            BrushSettings defaults = new BrushSettings();

            brushList.DropDownStyle = ComboBoxStyle.DropDownList;
            // Only file names are listed; the selection handler joins the chosen name back onto
            // the brushes folder, which CBInfo creates if it is missing.
            foreach (string file in Directory.GetFiles(CBInfo.BrushesDirectory))
            {
                // The extension is lower-cased before the lookup, so names such as BRUSH.PNG are
                // listed too.
                if (Array.IndexOf(BrushExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0)
                    brushList.Items.Add(Path.GetFileName(file));
            }
            modeList.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (BrushMode mode in ModeDirectory.GetBrushModes())
                modeList.Items.Add(mode.GetName());
            modeList.SelectedItem = defaults.BrushType;

            // Both boxes get a minimum width of 50 pixels; a height of 0 sets no minimum height.
            sizeBox.NumericUpDownControl.MinimumSize = speedBox.NumericUpDownControl.MinimumSize = new Size(50, 0);
            sizeBox.Minimum = 1;
            sizeBox.Maximum = 1000;
            sizeBox.Value = defaults.BrushSize;
            // Every preset lies inside the 1 to 1000 range set above.
            sizeBox.SetPresets(new decimal[] { 20, 80, 100, 200, 300, 400 });
            speedBox.Minimum = 0;
            speedBox.Maximum = 100;
            speedBox.Value = defaults.BrushSpeed;
            speedBox.SetPresets(new decimal[] { 0, 25, 50, 75, 100 });

            brushList.SelectedIndexChanged += delegate
            {
                canvas.RenderedBrushes.Brush =
                    Image.FromFile(Path.Combine(CBInfo.BrushesDirectory, (string)brushList.SelectedItem));
                UpdateBrushInfo();
            };
            modeList.SelectedIndexChanged += delegate { UpdateBrushInfo(); };
            sizeBox.ValueChanged += delegate { UpdateBrushInfo(); };
            speedBox.ValueChanged += delegate { UpdateBrushInfo(); };
            // The handlers are attached above, so this selection loads the first brush and sets
            // the canvas's brush settings. With no brush files, the constructor never calls
            // UpdateBrushInfo.
            if (brushList.Items.Count > 0)
                brushList.SelectedIndex = 0;

            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(new ToolStripItem[]
            {
                brushList, modeList, new ToolStripLabel("Size"), sizeBox, new ToolStripLabel("Speed"), speedBox,
                new ToolStripButton("Undo", null, delegate { canvas.Undo(); }),
                new ToolStripButton("Redo", null, delegate { canvas.Redo(); }),
                new ToolStripButton("Reset", null, delegate { canvas.Reset(); }),
                new ToolStripButton("OK", null, OK_Click),
                new ToolStripButton("Cancel", null, delegate { DialogResult = DialogResult.Cancel; }),
                updateLabel
            });
            updateLabel.Visible = false;

            canvas.Dock = DockStyle.Fill;
            // Runs after the canvas's own Load handler, which sets a blank background.
            canvas.Load += Canvas_Load;
            Controls.Add(canvas);
            // Added after the canvas, so it is docked first, at the top by default, and the filled
            // canvas takes only the space below it.
            Controls.Add(toolStrip);
            ClientSize = new Size(960, 600);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Any exception from the check leaves the label hidden, as the constructor set it.
                updateLabel.Visible = UpdateManager.IsAvailable();
            }
            catch
            {
                // No network or no number: the dialog opens as usual.
            }
        }

        private void UpdateBrushInfo()
        {
            // Rebuilt whole on every change, so mode, size, speed and colour always reach the
            // canvas together.
            canvas.BrushInfo = new BrushSettings((string)modeList.SelectedItem, (int)sizeBox.Value,
                                                 (int)speedBox.Value, GlobalData.PdnPrimaryColour);
        }

        private void Canvas_Load(object sender, EventArgs e)
        {
            // Relies on the host setting EffectSourceSurface before it shows the dialog. The
            // aliased bitmap shares the source surface's pixels and does not copy them.
            canvas.Background = EffectSourceSurface.CreateAliasedBitmap();
            // A new Surface is fully transparent, so only painted pixels reach the token.
            canvas.CanvasImage = new Surface(EffectSourceSurface.Size);
            // The first snapshot, which undo goes back to at most.
            canvas.UndoSave();
        }

        private void OK_Click(object sender, EventArgs e)
        {
            ((CustomBrushesConfigToken)EffectToken).TheImage = canvas.CanvasImage;
            // Setting DialogResult closes a modal dialog, and ShowDialog returns this value.
            DialogResult = DialogResult.OK;
        }
    }
}
