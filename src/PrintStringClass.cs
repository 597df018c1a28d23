/*
 * Draws parsed string blocks onto printer pages, one block per page. PrintString is called from
 * each print-page event with a page index passed by reference; it draws the block at that index,
 * advances the index and asks for another page while blocks remain. Each item of the block is
 * drawn at its own left and top coordinates in one fixed font family, bold or regular, and wide
 * text is wrapped into a box 380 units wide.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Printing;
using System.Drawing;

namespace alteLio
{
    public class PrintStringClass
    {
        /// <summary>
        /// The caller must start PrintExpressIndex at 0 and keep it between page events; an index
        /// already at or past the end prints nothing and leaves HasMorePages untouched.
        /// </summary>
        public void PrintString(PrintPageEventArgs e, List<StringModel> expressModelList, ref int PrintExpressIndex)
        {
            if (PrintExpressIndex < expressModelList.Count)
            {
                PrintStringItem(e, expressModelList[PrintExpressIndex].expressItemModelList);
                PrintExpressIndex++;
                // Example: with 3 blocks, printing index 2 raises the index to 3, so HasMorePages
                // stays false and the job ends after this page.
                if (PrintExpressIndex < expressModelList.Count)
                {
                    e.HasMorePages = true;
                }
            }
        }

        /// <summary>
        /// 打印快递笔记
        /// </summary>
        /// <param name="e"></param>
        /// <param name="list"></param>
        private void PrintStringItem(PrintPageEventArgs e, List<StringItemModel> list)
        {
            foreach (StringItemModel _model in list)
            {
                printText(_model.data, _model.fontSize, _model.left, _model.top, _model.fontStyle, e);
            }
        }

        /// <summary>
        /// 打印指定字符串。可指定打印位置和字体样式
        /// </summary>
        /// <param name="strTile">需要打印的字符串</param>
        /// <param name="fontSize">字体大小</param>
        /// <param name="x">打印X坐标</param>
        /// <param name="y">打印Y坐标</param>
        /// <param name="fontStyle">字体样式（bold粗体、normal常规）</param>
        private void printText(string strTile, int fontSize, int x, int y, string fontStyle, PrintPageEventArgs e)
        {
            // Zero or negative sizes fall back to 14, the same default the XML parser applies.
            if (fontSize <= 0)
            {
                fontSize = 14;
            }
            // Turns the literal backslash-r backslash-n text that arrives from the XML into real
            // line breaks.
            strTile = strTile.Replace("\\r\\n", "\r\n");
            StringFormat format = new StringFormat();
            //创建打印对象 
            Graphics g = e.Graphics;
            //抗锯齿 
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            FontStyle fontStyleEnum;
            // Any weight other than "bold", including a missing one, draws regular.
            switch (fontStyle)
            {
                case "bold":
                    fontStyleEnum = FontStyle.Bold;
                    break;
                case "normal":
                    fontStyleEnum = FontStyle.Regular;
                    break;
                default:
                    fontStyleEnum = FontStyle.Regular;
                    break;
            }
            Font font = new Font("宋体", fontSize, fontStyleEnum);
            // The box starts at the size the whole text measures in the font it is drawn with.
            RectangleF specification = new RectangleF(new PointF(x, y), e.Graphics.MeasureString(strTile, font));
            // Text wider than 380 is narrowed to 380 and made taller by a factor chosen from its
            // width: for example, width 900 lies between 760 and 1140, so the box becomes 380 wide
            // and three measured heights tall; anything over 1140 gets four heights.
            if (specification.Width > 380 * 3)
            {
                specification.Width = 380;
                specification.Height = specification.Height * 4;
            }
            else
            {
                if (specification.Width > 380 * 2)
                {
                    specification.Width = 380;
                    specification.Height = specification.Height * 3;
                }
                else
                {
                    if (specification.Width > 380)
                    {
                        specification.Width = 380;
                        specification.Height = specification.Height * 2;
                    }
                }
            }
            // Text is always drawn in solid black.
            Brush brush = new SolidBrush(Color.FromArgb(0, 0, 0));

            //将要打印的文字画到打印纸上 
            g.DrawString(strTile, font, brush, specification, format);
            font.Dispose();
            brush.Dispose();
        }
    }
}
