/*
 * Paint.NET effect whose configuration step opens a CBDraw dialog, and whose render step
 * composites the token's image over the source. Before the dialog is created, it stores the
 * primary colour and the user data directory in shared static fields.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PaintDotNet;
using PaintDotNet.Effects;
using CustomBrushesMini.Properties;
using CustomBrushesMini.Helpers;

namespace CustomBrushesMini
{
    public class CustomBrushesMiniEffect : Effect
    {
        /// <summary>
        /// The display name gets a BETA suffix when CBFlags.BetaRelease is set, the effect is
        /// listed under Tools, and Configurable makes the dialog appear.
        /// </summary>
        public CustomBrushesMiniEffect()
            : base(CBFlags.BetaRelease ? "CustomBrushesMini BETA" : "CustomBrushesMini", Resources.ico, "Tools", EffectFlags.Configurable)
        {
        }

        public override EffectConfigDialog CreateConfigDialog()
		{
			GlobalData.PdnPrimaryColour = this.EnvironmentParameters.PrimaryColor.ToColor();
            CBInfo.PdnDataPath = this.Services.GetService<PaintDotNet.AppModel.IAppInfoService>().UserDataDirectory;
            return new CBDraw();
		}

		public override void Render(EffectConfigToken parameters, RenderArgs dstArgs, RenderArgs srcArgs, Rectangle[] rois, int startIndex, int length)
        {
            CustomBrushesConfigToken token = (parameters as CustomBrushesConfigToken);

            // With no image set, nothing is written to the destination for these rectangles.
            if (token.TheImage != null)
            {
                BinaryPixelOp normalOp = new UserBlendOps.NormalBlendOp();

                for (int i = startIndex; i < startIndex + length; i++)
                {
                    Rectangle rect = rois[i];

                    for (int rectY = rect.Top; rectY < rect.Bottom; rectY++)
                    {
                        for (int rectX = rect.Left; rectX < rect.Right; rectX++)
                        {
                            // Source is the lower layer and the token image the upper one, so
                            // transparent parts of the image leave the source showing. The image
                            // must cover every coordinate in the rectangles.
                            dstArgs.Surface[rectX, rectY] = normalOp.Apply(srcArgs.Surface[rectX, rectY], token.TheImage[rectX, rectY]);
                        }
                    }
                }
            }
        }
    }
}
