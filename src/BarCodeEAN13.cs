/*
 * Completes a 12-digit EAN-13 code with its check digit and draws it: the 13 digits are centered
 * in a text band at the bottom of rect, and the ZXing EAN-13 pattern fills the space above through
 * BarCode128.DrawBars.
 */
using System.Drawing;
using ZXing.OneD;

namespace alteLio
{
    /// <summary>
    /// EAN-13 条形码
    /// </summary>
    public class BarCodeEAN13
    {
        /// <summary>
        /// 由12位数字算出校验位，在 rect 内画出条码，下方打印13位数字
        /// </summary>
        public static void Print_EAN13(string code12Bit, Graphics g, int frontSize, Rectangle rect)
        {
            int sum = 0;
            for (int i = 0; i < 12; i++)
            {
                sum += (code12Bit[i] - '0') * (i % 2 == 0 ? 1 : 3);
            }
            // Digits at even indexes weigh 1 and odd ones 3, and the check digit tops the sum up
            // to a multiple of 10: 690123456789 sums to 128, giving 2, and a sum of 120 gives 0
            // through the outer % 10.
            string code = code12Bit.Substring(0, 12) + (10 - sum % 10) % 10;

            Font font = new Font(FontFamily.GenericSansSerif, frontSize);
            int textHeight = (int)g.MeasureString(code, font).Height;
            StringFormat format = new StringFormat();
            format.Alignment = StringAlignment.Center;
            g.DrawString(code, font, Brushes.Black, new RectangleF(rect.X, rect.Bottom - textHeight, rect.Width, textHeight), format);
            BarCode128.DrawBars(new EAN13Writer().encode(code), g, new RectangleF(rect.X, rect.Y, rect.Width, rect.Height - textHeight));
        }
    }
}
