/*
 * Draws Code 128 barcodes with GDI+ on a caller's Graphics, optionally with the encoded text in a
 * band under the bars. PrintBarcode sizes that text band first, then encodes the code with ZXing's
 * Code128Writer and passes the module pattern to DrawBars. BarCodeEAN13 also uses DrawBars to
 * stretch its own pattern over a rectangle.
 */
using System.Drawing;
using ZXing.OneD;

namespace alteLio
{
    /// <summary>
    /// Code 128 条形码
    /// </summary>
    public class BarCode128
    {
        /// <summary>
        /// 在 x,y,width,height 内画出 code 的条形码；showText 时条码下方打印文字
        /// </summary>
        public void PrintBarcode(string code, Graphics g, string fontFamily, int fontSize, string strFontStyle, string strAlign, int x, int y, int width, int height, bool showText)
        {
            int barHeight = height;
            if (showText)
            {
                Font font = new Font(fontFamily, fontSize, GetFontStyle(strFontStyle));
                StringFormat format = new StringFormat();
                // Only "left" and "right" match exactly; any other value, including a different
                // case, centers the text.
                switch (strAlign)
                {
                    case "left":
                        format.Alignment = StringAlignment.Near;
                        break;
                    case "right":
                        format.Alignment = StringAlignment.Far;
                        break;
                    default:
                        format.Alignment = StringAlignment.Center;
                        break;
                }
                // The text band is taken from the bottom, so with height 100 and a 15 px text line
                // the bars get 85 and the text is drawn at y + 85; without text the bars keep the
                // full height.
                int textHeight = (int)g.MeasureString(code, font).Height;
                barHeight = height - textHeight;
                g.DrawString(code, font, Brushes.Black, new RectangleF(x, y + barHeight, width, textHeight), format);
            }
            DrawBars(new Code128Writer().encode(code), g, new RectangleF(x, y, width, barHeight));
        }

        /// <summary>
        /// 把条码模块画满 rect 的宽度
        /// </summary>
        internal static void DrawBars(bool[] modules, Graphics g, RectangleF rect)
        {
            // Each module gets an equal float width, so the pattern fills rect exactly: 300 px
            // over 100 modules gives 3 px, and module i starts at rect.X + 3i. Only true modules
            // are painted; false ones keep the background.
            float moduleWidth = rect.Width / modules.Length;
            for (int i = 0; i < modules.Length; i++)
            {
                if (modules[i])
                {
                    g.FillRectangle(Brushes.Black, rect.X + i * moduleWidth, rect.Y, moduleWidth, rect.Height);
                }
            }
        }

        private static FontStyle GetFontStyle(string fontStyle)
        {
            // The match ignores case and gives a single style; unknown values fall back to
            // Regular.
            switch (fontStyle.ToLower())
            {
                case "bold":
                    return FontStyle.Bold;
                case "italic":
                    return FontStyle.Italic;
                case "underline":
                    return FontStyle.Underline;
                case "strikeout":
                    return FontStyle.Strikeout;
                default:
                    return FontStyle.Regular;
            }
        }
    }
}
