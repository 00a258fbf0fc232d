/*
 * Paints brush dabs onto a Paint.NET Surface held in CanvasImage and shows it in a PictureBox
 * scaled by the zoom slider, where 10 means one canvas pixel per control pixel. Mouse down and
 * move call DrawBrush, which walks from lastmouse to the cursor, stamps a blended brush image
 * every spacing units and clips it to the canvas. Mouse up writes a raw pixel snapshot file, and
 * Undo and Redo move HistoryPos through those files and copy one back into CanvasImage.
 * CanvasImage must be assigned before drawing, zooming, undo or reset, since each of them
 * dereferences it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CustomBrushesMini.Helpers;
using CustomBrushesMini.PDN;
using PaintDotNet;
using PaintDotNet.Effects;
using static PaintDotNet.UserBlendOps;

namespace CustomBrushesMini.Controls
{
    public partial class Canvas : UserControl
    {
        private BrushSettings brushInfo;
        /// <summary>
        /// Step distance gathered since the last dab; it is reset to 0 on each dab and compared
        /// with GetSpacing's value.
        /// </summary>
        private float distdelta;
        /// <summary>
        /// Control-space position from the previous MouseMove, used as the start of each drawn
        /// segment.
        /// </summary>
        private Point lastmouse;
        /// <summary>
        /// Starts far in the past so the first mouse-up passes the 800 ms check in
        /// imageCanvas_MouseUp.
        /// </summary>
        private int LastUndoTime;
        /// <summary>
        /// Counter for snapshot file names (uds0.chs, uds1.chs and so on); it only grows, so
        /// truncated redo entries never share a name with new ones.
        /// </summary>
        private int UndoFileUName;
        private System.Collections.Generic.List<string> History;
        /// <summary>
        /// Index in History of the snapshot the canvas matches, or -1 while History is empty.
        /// </summary>
        private int HistoryPos;
        public RenderedBrushData RenderedBrushes;
        public Canvas()
        {
            InitializeComponent();
            LastUndoTime = -10000;
            History = new System.Collections.Generic.List<string>();
            UndoFileUName = 0;
            HistoryPos = -1;
            // Must exist before BrushInfo is assigned, because that setter writes into
            // RenderedBrushes.
            RenderedBrushes = new RenderedBrushData();
            BrushInfo = new BrushSettings();
        }

        public BrushSettings BrushInfo
        {
            get { return brushInfo; }
            // Only assigning a new BrushSettings re-renders the mask; changing fields of the
            // current object does not reach RenderMask.
            set
            {
                brushInfo = value;
                RenderedBrushes.BrushInfo = brushInfo;
                RenderedBrushes.RenderMask();
            }
        }

        private void Canvas_Load(object sender, EventArgs e)
        {
            Background = new Bitmap(100, 100);
        }

        public Image Background
        {
            get { return imageCanvas.Image; }
            set
            {
                if (value == null)
                    return;
                // Zoom later resizes imageCanvas again from CanvasImage and the zoom value.
                imageCanvas.Size = value.Size;
                imageCanvas.Image = value;
            }
        }

        private Surface canvasImage;
        public Surface CanvasImage
        {
            get { return canvasImage; }
            set
            {
                // Assigning null throws inside Zoom, which reads CanvasImage.Width.
                canvasImage = value;
                Zoom();
            }
        }

        private void imageCanvas_Paint(object sender, PaintEventArgs e)
        {
            if (CanvasImage == null)
                return;

            // The aliased bitmap is copied into a separate Bitmap, and that copy is stretched to
            // the control size, which is how the zoom shows on screen.
            using (Bitmap alias = CanvasImage.CreateAliasedBitmap())
            using (Image img = new Bitmap(alias))
                e.Graphics.DrawImage(img, 0, 0, imageCanvas.Width, imageCanvas.Height);
        }

        /// <summary>
        /// Maps control pixels to canvas pixels: at zoom 20, control x 100 becomes 100*10/20 = 50.
        /// </summary>
        private float Translate(float thevalue)
        {
            return thevalue*10/zoomControl.Value;
        }

        private int TranslateCoordsForCanvas(float maxnum)
        {
            // Returns the zoom value as a percentage of maxnum: maxnum 200 at zoom 10 gives 20.
            float onepercent = maxnum/100;
            return (int) (zoomControl.Value*onepercent);
        }

        private float GetSpacing(MouseEventArgs e)
        {
            // Left button spacing falls as BrushSpeed rises (speed 30 gives 70), middle and right
            // use fixed values, and any other button returns -1 so DrawBrush draws nothing.
            float spacing;
            switch (e.Button)
            {
                case MouseButtons.Left:
                    spacing = 100 - BrushInfo.BrushSpeed;
                    break;
                case MouseButtons.Middle:
                    spacing = 94;
                    break;
                case MouseButtons.Right:
                    spacing = 6;
                    break;
                default:
                    return -1;
            }
            return spacing;
        }

        public static Size GetSize2d(Size bsize, int size)
        {
            // Scales so the longer side equals size and the aspect is kept, then truncates:
            // 200x100 with size 50 gives scale 0.25 and 50x25.
            double larger = Math.Max(bsize.Width, bsize.Height);
            double newsize = size;

            double scale = newsize/larger;

            double xs = bsize.Width*scale;
            double ys = bsize.Height*scale;

            return new Size((int) xs, (int) ys);
        }

        private void DrawBrush(MouseEventArgs mouse)
        {
            UserBlendOp normal = new NormalBlendOp();

            float spacing = GetSpacing(mouse);
            if (spacing == -1)
                return;
            if (RenderedBrushes.RenderedBrushes["Colour"] == null)
                return;

            // At least 1, so a click with no movement still runs the loop once, at i = 0.
            float distance = Math.Max(1, Utility.Distance(mouse.Location, lastmouse));

            float myinc = 3;

            float i = 0;
            while (i < distance)
            {
                // Steps are 3 units up to i = 20, then a tenth of i, so they grow by about 10%
                // each: 2.1, 2.31 and so on.
                if (i > 20)
                {
                    myinc = i/10;
                }
                distdelta += myinc;

                if (distdelta >= spacing)
                {
                    try
                    {
                        Bitmap bmp =
                            RenderedBrushes.RenderedBrushes[BrushInfo.BrushType].GetBrushForSize(BrushInfo.BrushSize);

                        Size newbrushsize = GetSize2d(bmp.Size, BrushInfo.BrushSize);

                        // Interpolates in control space, and Translate then maps to canvas space
                        // and centres the brush: at zoom 20, point (100,60) with a 40x20 brush
                        // gives top-left (30,20).
                        var newdrawpoint = Utility.Lerp((PointF) lastmouse, mouse.Location, i/distance);

                        distdelta = 0;

                        var drawpoint = new PointF(Translate(newdrawpoint.X) - (newbrushsize.Width/2f),
                                                   Translate(newdrawpoint.Y) - (newbrushsize.Height/2f));

                        Surface usesurface = new Surface(newbrushsize);
                        // The brush mode object is shared per brush type, so its colour is set
                        // again before every dab.
                        RenderedBrushes.BrushModes[BrushInfo.BrushType].PrimaryColour = BrushInfo.BrushColour;
                        RenderedBrushes.BrushModes[BrushInfo.BrushType].DrawBrush(usesurface, bmp, newbrushsize,
                                                                                  new Point((int) drawpoint.X,
                                                                                            (int) drawpoint.Y));

                        int offsetx = (int) drawpoint.X;
                        int offsety = (int) drawpoint.Y;

                        // Rows and columns outside the canvas are skipped one by one, so a dab
                        // hanging over an edge still paints its inside part.
                        for (int y = 0; y < usesurface.Height; y++)
                        {
                            int drawing_canvas_y = offsety + y;

                            if (drawing_canvas_y > CanvasImage.Height - 1 || drawing_canvas_y < 0)
                                continue; // if we're wanting to paint outside the canvas, go away.

                            for (int x = 0; x < usesurface.Width; x++)
                            {
                                int drawing_canvas_x = offsetx + x;

                                if (drawing_canvas_x > CanvasImage.Width - 1 || drawing_canvas_x < 0)
                                    continue; // if we're painting outside the canvas, go away :p

                                CanvasImage[drawing_canvas_x, drawing_canvas_y] =
                                    normal.Apply(CanvasImage[drawing_canvas_x, drawing_canvas_y], usesurface[x, y]);
                            }
                        }

                        this.Invalidate();

                        usesurface.Dispose();
                        bmp.Dispose();
                    }
                    catch
                    {
                    }
                }
                i += myinc;
            }
            // Repaints the picture box once after the whole segment.
            imageCanvas.Invalidate();
        }

        private void imageCanvas_MouseDown(object sender, MouseEventArgs e)
        {
            // Forces the first loop step to stamp at once, at lastmouse.
            distdelta = float.MaxValue;
            DrawBrush(e);
        }

        private void imageCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.None)
                DrawBrush(e);
            // Updated after drawing, so each segment runs from the previous event's point to this
            // one.
            lastmouse = e.Location;
        }

        private void imageCanvas_MouseUp(object sender, MouseEventArgs e)
        {
            // Strokes ending within 800 ms of the last snapshot get no snapshot of their own;
            // their pixels land in the next one, so one Undo reverts them together.
            if (LastUndoTime + 800 < Environment.TickCount)
            {
                UndoSave();

                LastUndoTime = Environment.TickCount;
            }
        }

        /// <summary>
        /// File layout is width and height as Int32, then each pixel's Bgra row by row, which
        /// SetCanvasToHistory reads back as UInt32: 100x100 gives 8 + 40,000 bytes.
        /// </summary>
        public void UndoSave()
        {
            try
            {
                // After an undo, a new save drops the redo entries after the current position.
                if (HistoryPos != History.Count - 1) // if we're not at the front, we need to clear.
                {
                    // With Count 5 and HistoryPos 2, this removes indices 3 and 4.
                    History.RemoveRange(HistoryPos + 1, History.Count - HistoryPos - 1);
                }
                string name = "uds" + UndoFileUName + ".chs";
                using (var fs = new System.IO.FileStream((System.IO.Path.Combine(CBInfo.HistoryDirectory, name)),
                                                         System.IO.FileMode.Create))
                {
                    var bw = new System.IO.BinaryWriter(fs);

                    bw.Write(CanvasImage.Width);
                    bw.Write(CanvasImage.Height);
                    for (int y = 0; y < CanvasImage.Height; y++)
                    {
                        for (int x = 0; x < CanvasImage.Width; x++)
                        {
                            bw.Write(CanvasImage[x, y].Bgra);
                        }
                    }

                    bw.Flush();
                    fs.Flush();
                    fs.Close();
                    fs.Dispose();
                }

                // Reached only after the write succeeds; HistoryPos then points at the new last
                // entry.
                UndoFileUName++;
                History.Add(name);

                HistoryPos++;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Needs a valid HistoryPos. It fills a temporary Surface and copies it into CanvasImage,
        /// so the existing CanvasImage object stays in place.
        /// </summary>
        private void SetCanvasToHistory()
        {
            string filepath = System.IO.Path.Combine(CBInfo.HistoryDirectory, History[HistoryPos]);
            using (var fs = new System.IO.FileStream(filepath, System.IO.FileMode.Open))
            {
                var br = new System.IO.BinaryReader(fs);

                int width = br.ReadInt32();
                int height = br.ReadInt32();
                using (var saved = new Surface(width, height))
                {
                    for (int y = 0; y < height; y++)
                    {
                        for (int x = 0; x < width; x++)
                        {
                            saved[x, y] = ColorBgra.FromUInt32(br.ReadUInt32());
                        }
                    }
                    CanvasImage.CopySurface(saved);
                }
                fs.Flush();
                fs.Close();
                fs.Dispose();
            }
        }

        private void imageCanvas_MouseLeave(object sender, EventArgs e)
        {
        }

        public void Zoom()
        {
            // Multiplies before dividing, so an 805-pixel-wide canvas at zoom 10 shows as 805
            // control pixels, as Translate maps them back.
            int width = CanvasImage.Width*zoomControl.Value;
            int height = CanvasImage.Height*zoomControl.Value;

            imageCanvas.Width = width/10;
            imageCanvas.Height = height/10;


            Point point = Point.Empty;
            // A smaller image is centred in the panel: width 442 with image 200 gives x = 221 -
            // 100 = 121. Otherwise it stays at the origin and AutoScroll scrolls it.
            if (imageCanvas.Width < innerCanvas.Width)
            {
                point.X = (innerCanvas.Width/2) - (imageCanvas.Width/2);
            }
            if (imageCanvas.Height < innerCanvas.Height)
            {
                point.Y = (innerCanvas.Height/2) - (imageCanvas.Height/2);
            }

            imageCanvas.Location = point;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            try
            {
                // Zoom throws while CanvasImage is still null, as before its first assignment, and
                // the catch lets resizing go on.
                Zoom();
            }
            catch
            {
            }
        }

        private void zoomControl_ValueChanged(object sender, EventArgs e)
        {
            Zoom();
        }

        public void Undo()
        {
            // Index 0 is the floor, so the first snapshot can't be undone.
            if (HistoryPos > 0)
            {
                HistoryPos--;
                SetCanvasToHistory();
            }
            imageCanvas.Invalidate();
        }

        public void Redo()
        {
            if (HistoryPos < History.Count - 1)
            {
                HistoryPos++;
                SetCanvasToHistory();
            }
            imageCanvas.Invalidate();
        }

        /// <summary>
        /// Copies a fresh surface of the same size over the canvas, then saves a snapshot directly,
        /// skipping the 800 ms check, so the reset can itself be undone.
        /// </summary>
        public void Reset()
        {
            using (var blank = new Surface(CanvasImage.Size))
                CanvasImage.CopySurface(blank);
            imageCanvas.Invalidate();
            UndoSave();
        }
    }
}
