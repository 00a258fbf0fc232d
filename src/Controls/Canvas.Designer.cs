namespace CustomBrushesMini.Controls {
    using CustomBrushesMini.Properties;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Resources;
    using System.Windows.Forms;

    public partial class Canvas : UserControl {

        private IContainer components = null;
        private PictureBox imageCanvas;
        private Panel innerCanvas;
        private ZoomControl zoomControl;

        protected override void Dispose(bool disposing) {
            if (disposing && (this.components != null)) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.imageCanvas = new PictureBox();
            this.innerCanvas = new Panel();
            this.zoomControl = new ZoomControl();
            ((ISupportInitialize) this.imageCanvas).BeginInit();
            this.innerCanvas.SuspendLayout();
            base.SuspendLayout();
            this.imageCanvas.BackgroundImage = Resources.transtile;
            this.imageCanvas.Location = new Point(3, 3);
            this.imageCanvas.Name = "imageCanvas";
            this.imageCanvas.Size = new Size(292, 243);
            this.imageCanvas.SizeMode = PictureBoxSizeMode.StretchImage;
            this.imageCanvas.TabIndex = 0;
            this.imageCanvas.TabStop = false;



            this.imageCanvas.MouseLeave += new EventHandler(this.imageCanvas_MouseLeave);
            this.imageCanvas.MouseMove += new MouseEventHandler(this.imageCanvas_MouseMove);
            this.imageCanvas.MouseDown += new MouseEventHandler(this.imageCanvas_MouseDown);
            this.imageCanvas.Paint += new PaintEventHandler(this.imageCanvas_Paint);
            this.imageCanvas.MouseUp += new MouseEventHandler(this.imageCanvas_MouseUp);
            this.innerCanvas.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
            this.innerCanvas.AutoScroll = true;
            this.innerCanvas.Controls.Add(this.imageCanvas);
            this.innerCanvas.Location = new Point(38, 3);
            this.innerCanvas.Name = "innerCanvas";
            this.innerCanvas.Size = new Size(442, 408);
            this.innerCanvas.TabIndex = 2;

            this.zoomControl.Location = new Point(3, 3);
            this.zoomControl.Maximum = 20;
            this.zoomControl.Minimum = 1;
            this.zoomControl.Name = "zoomControl";
            this.zoomControl.Size = new Size(29, 172);
            this.zoomControl.TabIndex = 1;
            this.zoomControl.Value = 10;
            this.zoomControl.ValueChanged += new EventHandler(this.zoomControl_ValueChanged);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.innerCanvas);
            base.Controls.Add(this.zoomControl);
            base.Name = "Canvas";
            base.Size = new Size(483, 421);
            base.Load += new EventHandler(this.Canvas_Load);
            ((ISupportInitialize) this.imageCanvas).EndInit();
            this.innerCanvas.ResumeLayout(false);
            base.ResumeLayout(false);
        }
    }
}
