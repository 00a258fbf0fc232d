/*
 * Paint.NET settings token that carries one Surface for Render to blend over the source. Clone
 * copies the Surface reference, so both tokens share the same pixels.
 */
using PaintDotNet.Effects;
using PaintDotNet;

namespace CustomBrushesMini
{
    internal class CustomBrushesConfigToken : EffectConfigToken
    {
        public Surface TheImage;

        public CustomBrushesConfigToken()
		{
        }

        public CustomBrushesConfigToken(CustomBrushesConfigToken copyMe)
        {
            TheImage = copyMe.TheImage;
        }

        public override object Clone()
		{
			return new CustomBrushesConfigToken(this);
		}
    }
}
