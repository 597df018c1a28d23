/*
 * Draws parsed tables onto pages during PrintPage events, resuming where the previous page
 * stopped. PrintTable sets the page's paper size from the table, picks the table's margins or the
 * page margins, and hands the rows to PrintTr. PrintTr lays rows top to bottom until the next row
 * would pass the paper height. PrintTd lays each row's cells left to right, sends each cell's
 * content to the text, image, barcode, QR code or line helper according to its dataType, then
 * draws the cell's borders. The row and table cursor lives in two fields during a call and is
 * handed back to the caller, who must pass it in again on the next page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Drawing.Printing;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;

namespace alteLio
{
    public class PrintClass
    {
        /// <summary>
        /// Index of the next row to draw in the current table. PrintTr advances it and resets it to
        /// 0 once a table is finished.
        /// </summary>
        private int PrintTrNum = 0;

        /// <summary>
        /// Index of the current table. PrintTr advances it when a table's rows run out and wraps it
        /// to 0 after the last table.
        /// </summary>
        private int PrintTableIndex = 0;
        /// <summary>
        /// 打印table
        /// </summary>
        /// <param name="e"></param>
        /// <param name="iPrintTrNum">打印行数</param>
        /// <param name="iPrintTableIndex">打印Table数</param>
        public int PrintTable(System.Drawing.Printing.PrintPageEventArgs e,List<TableModel> tableModeltList,int iPrintTrNum,ref int iPrintTableIndex)
        {
           // The cursor is loaded from the caller's values on each call and written back at the
           // end, so the caller owns the state between PrintPage events. Feed the return value and
           // the ref index into the next call.
           this.PrintTrNum = iPrintTrNum;
           this.PrintTableIndex = iPrintTableIndex;

            // Kept so PrintTr can tell whether another table follows the one just finished.
            _tableModeltList = tableModeltList;

            // An index past the end, or a table with no rows, draws nothing and returns the cursor
            // unchanged; HasMorePages is left as it was.
            if (iPrintTableIndex < tableModeltList.Count && tableModeltList[iPrintTableIndex].trModelList.Count > 0)
            {
                //表的边距
                int iTableMarginLeft = 0, iTableMarginTop = 0;
                //如果表的边距为负 则用页面边距
                if (tableModeltList[iPrintTableIndex].margin_left >= 0)
                {
                    // Zero is a valid table margin; only negative values fall back to
                    // MarginBounds.
                    iTableMarginLeft = tableModeltList[iPrintTableIndex].margin_left;
                }
                else
                {
                    iTableMarginLeft = e.MarginBounds.Left;
                }
                if (tableModeltList[iPrintTableIndex].margin_top >= 0)
                {
                    iTableMarginTop = tableModeltList[iPrintTableIndex].margin_top;
                }
                else
                {
                    iTableMarginTop = e.MarginBounds.Top;
                }
                //自定义纸张大小
                PaperSize printList = new PaperSize("printList", tableModeltList[iPrintTableIndex].width, tableModeltList[iPrintTableIndex].height);
                // The table's width and height become this page's paper size, in the hundredths of
                // an inch that PaperSize uses. PrintTr's page-break test reads this height back.
                e.PageSettings.PaperSize = printList;

                // Rows start at the chosen margins; PrintTr moves both cursor fields as it draws.
                this.PrintTr(e, tableModeltList[iPrintTableIndex].trModelList, iTableMarginLeft, iTableMarginTop);
            }
            iPrintTableIndex = this.PrintTableIndex;
            return this.PrintTrNum;
        }

        /// <summary>
        /// 打印table
        /// </summary>
        /// <param name="e"></param>
        /// <param name="iPrintTrNum">打印行数</param>
        /// <param name="iPrintTableIndex">打印Table数</param>
        public int PrintTable(System.Drawing.Printing.PrintPageEventArgs e,  TableModel tableObj, int iPrintTrNum, ref int iPrintTableIndex)
        {
            // Draws one table passed directly. It neither stores a list nor sets the paper size,
            // so PrintTr compares against the paper size already on the page. It also checks the
            // count of whatever list was stored last, which is empty until the list overload runs.
            // With that empty list, finishing the table resets both cursors to 0 without
            // requesting another page.
            this.PrintTrNum = iPrintTrNum;
            this.PrintTableIndex = iPrintTableIndex;

            if (tableObj.trModelList.Count > 0)
            { 
                int iTableMarginLeft = 0, iTableMarginTop = 0;
                //如果表的边距为负 则用页面边距
                if (tableObj.margin_left >= 0)
                {
                    iTableMarginLeft = tableObj.margin_left;
                }
                else
                {
                    iTableMarginLeft = e.MarginBounds.Left;
                }
                if (tableObj.margin_top >= 0)
                {
                    iTableMarginTop = tableObj.margin_top;
                }
                else
                {
                    iTableMarginTop = e.MarginBounds.Top;
                }

                this.PrintTr(e, tableObj.trModelList, iTableMarginLeft, iTableMarginTop);
            }

            iPrintTableIndex = this.PrintTableIndex;
            return this.PrintTrNum;
        }

        /// <summary>
        /// Table list from the last call to the list overload; PrintTr reads only its Count.
        /// </summary>
        List<TableModel> _tableModeltList=new List<TableModel>();
      
        /// <summary>
        /// 打印行
        /// </summary>
        /// <param name="e"></param>
        /// <param name="iPrintTrNum">打印行数</param>
        /// <param name="iPrintTableIndex">打印Table数</param>
        private void PrintTr(System.Drawing.Printing.PrintPageEventArgs e,  List<TrModel> list,int tableMarginLeft,int tableMarginTop)
        {
            // Rows stack downward from the table's top margin, and each page restarts at that
            // margin rather than at the page top.
            int iTrTop =tableMarginTop;
            // Starts at the saved row, so a continuation page picks up right after the last row
            // drawn on the previous page.
            for (int i = this.PrintTrNum; i < list.Count; i++)
            {
                if (list[i].tdModelList.Count > 0)
                {
                    this.PrintTd(e, list[i].tdModelList,tableMarginLeft, iTrTop);
                    iTrTop += list[i].height;
                    this.PrintTrNum++;
                    if (this.PrintTrNum < list.Count)
                    {
                        // Looks one row ahead and stops for a new page if the next row would end
                        // below the paper height. Example: top 20, rows 100 high, paper height
                        // 250. Row 0 ends at 120, and 120+100=220 fits. Row 1 ends at 220, and
                        // 220+100=320 exceeds 250, so the page breaks with PrintTrNum at 2.
                        if (iTrTop + list[this.PrintTrNum].height > e.PageSettings.PaperSize.Height)
                        {
                            iTrTop = tableMarginTop;
                            e.HasMorePages = true;
                            break;
                        }
                        else
                        {
                            // Cleared while rows still fit, so a true left over from an earlier
                            // page does not add a page. The last row skips this test and leaves
                            // HasMorePages as last set.
                            e.HasMorePages = false;
                        }
                    }
                }
                else
                {
                    // Rows without cells are skipped but still counted, so the cursor can reach
                    // list.Count.
                    this.PrintTrNum++;
                }
            }

            // True only when every row has been drawn; a page break leaves PrintTrNum short of
            // Count.
            if (this.PrintTrNum == list.Count)
            {
                this.PrintTrNum = 0;
                this.PrintTableIndex++;
                if (this.PrintTableIndex < _tableModeltList.Count)
                {
                    // Another table follows, so it starts on a new page at row 0.
                    e.HasMorePages = true;
                }
                else
                {
                    // After the last table both cursors wrap to 0, ready for the next print run.
                    this.PrintTableIndex = 0;
                    this.PrintTrNum = 0;
                }
            }
        }

        /// <summary>
        /// 打印列
        /// </summary>
        /// <param name="e"></param>
        /// <param name="list"></param>
        private void PrintTd(System.Drawing.Printing.PrintPageEventArgs e, List<TdModel> list,int tableMarginLeft,int trTop)
        {
            //改列的左侧位置
            int iTdLeft = tableMarginLeft;
            // Cells share the row's top. iTdLeft moves right by each cell's full width, so cell
            // widths alone set the column positions.
            int iTdTop = trTop;
            foreach (TdModel tdModelObj in list)
            {
                // Content helpers get the inner box: shifted by marginH and marginV and shrunk by
                // twice each. Example: a cell at x 50 with width 200 and marginH 10 draws content
                // at x 60 with width 180. An unknown dataType draws no content but still gets its
                // borders.
                switch (tdModelObj.dataType.Trim().ToLower())
                {
                    case "image":
                        if (tdModelObj.data.Trim().Length > 0)
                        {
                            // Blank image data is skipped. printImage and printQRCode take height
                            // before width, unlike the other helpers.
                            printImage(e, tdModelObj.data, iTdLeft + tdModelObj.marginH, iTdTop + tdModelObj.marginV, (tdModelObj.height - 2 * tdModelObj.marginV), (tdModelObj.width - 2 * tdModelObj.marginH), tdModelObj.bgColor, tdModelObj.marginH, tdModelObj.marginV);
                        }
                        break;
                    case "text":
                        printText(tdModelObj.data,
                               tdModelObj.fontFamily, 
                               tdModelObj.fontSize,
                               iTdLeft + tdModelObj.marginH, 
                               iTdTop + tdModelObj.marginV,
                               tdModelObj.width - 2 * tdModelObj.marginH, 
                               tdModelObj.height - 2 * tdModelObj.marginV,
                               tdModelObj.color,
                               tdModelObj.bgColor,
                               tdModelObj.algin,
                               tdModelObj.vertical_align,
                               tdModelObj.fontStyle,
                               e, 
                               tdModelObj.marginV,
                               tdModelObj.marginH);

                        break;
                    case "barcode":
                        // "barcode" and "barcode0" reach the same helper and differ only in the
                        // final showText flag, true and false.
                        printBarCode(tdModelObj.data,
                                    e, tdModelObj.fontFamily, tdModelObj.fontSize, tdModelObj.fontStyle, tdModelObj.algin,
                                    iTdLeft + tdModelObj.marginH,
                                    iTdTop + tdModelObj.marginV, (tdModelObj.width - 2 * tdModelObj.marginH), (tdModelObj.height - 2 * tdModelObj.marginV), true);
                        break;
                    case "barcode0":
                        printBarCode(tdModelObj.data,
                                    e, tdModelObj.fontFamily, tdModelObj.fontSize, tdModelObj.fontStyle, tdModelObj.algin,
                                    iTdLeft + tdModelObj.marginH,
                                    iTdTop + tdModelObj.marginV, (tdModelObj.width - 2 * tdModelObj.marginH), (tdModelObj.height - 2 * tdModelObj.marginV), false);
                        break;
                    case "barcode13":
                        printBarCode13(tdModelObj.data, e, tdModelObj.fontSize,
                                iTdLeft + tdModelObj.marginH,
                               iTdTop + tdModelObj.marginV, (tdModelObj.width - 2 * tdModelObj.marginH), (tdModelObj.height - 2 * tdModelObj.marginV));
                        break;
                    case "qrcode":
                        printQRCode(e,tdModelObj.data, iTdLeft + tdModelObj.marginH, iTdTop + tdModelObj.marginV, (tdModelObj.height - 2 * tdModelObj.marginV), (tdModelObj.width - 2 * tdModelObj.marginH), tdModelObj.bgColor, tdModelObj.marginH, tdModelObj.marginV);
                        break;
                    case "line":
                        // Line cells get the full cell width and height rather than the inner box,
                        // with fontSize as the pen width; the solid and dash-dot variants differ
                        // only in DashStyle.
                        printLine(tdModelObj.fontSize,
                              tdModelObj.color,
                              iTdLeft + tdModelObj.marginH,
                              iTdTop + tdModelObj.marginV, tdModelObj.width, tdModelObj.height, DashStyle.Solid, e);
                        break;
                    case "dashdotline":
                        printLine(tdModelObj.fontSize,
                              tdModelObj.color,
                              iTdLeft + tdModelObj.marginH,
                              iTdTop + tdModelObj.marginV, tdModelObj.width, tdModelObj.height, DashStyle.DashDot, e);
                        break;
                    case "vline":
                        printVLine(tdModelObj.fontSize,
                                  tdModelObj.color,
                                  iTdLeft + tdModelObj.marginH,
                                  iTdTop + tdModelObj.marginV, tdModelObj.width, tdModelObj.height, DashStyle.Solid, e);
                        break;
                    case "dashdotvline":
                        printVLine(tdModelObj.fontSize,
                                 tdModelObj.color,
                                 iTdLeft + tdModelObj.marginH,
                                 iTdTop + tdModelObj.marginV, tdModelObj.width, tdModelObj.height, DashStyle.DashDot, e);
                        break;
                }

                //下边框
                if (tdModelObj.border_bottom.isBorder)
                {
                    // Borders follow the outer cell edges, not the inner box. They are drawn after
                    // the content, so they sit on top of any background fill.
                    drawLine(e, iTdLeft, iTdTop + tdModelObj.height, iTdLeft + tdModelObj.width, iTdTop + tdModelObj.height, tdModelObj.border_bottom.borderColor, tdModelObj.border_bottom.borderWidth, tdModelObj.border_bottom.borderStyle);
                }
                //左边框
                if (tdModelObj.border_left.isBorder)
                {
                    drawLine(e, iTdLeft, iTdTop, iTdLeft, iTdTop + tdModelObj.height, tdModelObj.border_left.borderColor, tdModelObj.border_left.borderWidth, tdModelObj.border_left.borderStyle);
                }
                //右边框
                if (tdModelObj.border_right.isBorder)
                {
                    drawLine(e, iTdLeft + tdModelObj.width, iTdTop, iTdLeft + tdModelObj.width, iTdTop + tdModelObj.height, tdModelObj.border_right.borderColor, tdModelObj.border_right.borderWidth, tdModelObj.border_right.borderStyle);
                }
                //上边框
                if (tdModelObj.border_top.isBorder)
                {
                    drawLine(e, iTdLeft, iTdTop, iTdLeft+tdModelObj.width, iTdTop, tdModelObj.border_top.borderColor, tdModelObj.border_top.borderWidth, tdModelObj.border_top.borderStyle);
                }
                iTdLeft += tdModelObj.width;
            }
        }

        /// <summary>
        /// 画线
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="x1"></param>
        /// <param name="y1"></param>
        /// <param name="borderColor"></param>
        /// <param name="borderWidth"></param>
        /// <param name="borderStyle"></param>
        private void drawLine(System.Drawing.Printing.PrintPageEventArgs e, int x, int y, int x1, int y1, string borderColor, int borderWidth, string borderStyle)
        {
            // Colours arrive as "r,g,b" decimal strings such as "255,0,0", and an empty string
            // means black. Fewer than three parts, or parts that are not numbers, throw.
            Graphics g = e.Graphics;
            Color clrWire;
            if (borderColor.Trim() == "")
            {
                clrWire = Color.FromArgb(0, 0, 0);
            }
            else
            {
                clrWire = Color.FromArgb(System.Convert.ToInt32(borderColor.Trim().Split(',')[0]), System.Convert.ToInt32(borderColor.Trim().Split(',')[1]), System.Convert.ToInt32(borderColor.Trim().Split(',')[2]));
            }
            Pen wire = new Pen(clrWire, borderWidth);
            // Style names arrive lowercased from GetBorder; any name not listed, including an
            // empty one, draws solid.
            switch (borderStyle)
            {
                case "dash":
                    wire.DashStyle = DashStyle.Dash;
                    break;
                case "dashdot":
                    wire.DashStyle = DashStyle.DashDot;
                    break;
                case "dashdotdot":
                    wire.DashStyle = DashStyle.DashDotDot;
                    break;
                case "dot":
                    wire.DashStyle = DashStyle.Dot;
                    break;
                case "solid":
                    wire.DashStyle = DashStyle.Solid;
                    break;
                default:
                    wire.DashStyle = DashStyle.Solid;
                    break;
            }
            // SmoothingMode is set on the page's Graphics, so antialiasing stays on for later
            // drawing on the same page.
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            g.DrawLine(wire, new System.Drawing.Point(x, y), new System.Drawing.Point(x1, y1));
            wire.Dispose();
        }

        /// <summary>
        /// 打印图片
        /// </summary>
        /// <param name="iLeft"></param>
        /// <param name="iTop"></param>
        /// <param name="strImgUrl"></param>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void printImage(System.Drawing.Printing.PrintPageEventArgs e, string strImgUrl, int X, int Y, int height, int width, string strBgColor,int marginH,int marginV)
        {
            try
            {
                // Negative sizes occur when the margins exceed half the cell; they are flipped to
                // positive.
                if (width < 0)
                {
                    width = -width;
                }
                if (height < 0)
                {
                    height = -height;
                }
                Uri imgUri;
                // Only absolute http or https URLs are fetched. Anything else returns at once and
                // leaves the cell empty apart from its borders.
                if (!Uri.TryCreate(strImgUrl, UriKind.Absolute, out imgUri)
                    || (imgUri.Scheme != Uri.UriSchemeHttp && imgUri.Scheme != Uri.UriSchemeHttps))
                {
                    return;
                }
                // The image is downloaded synchronously inside the PrintPage handler, so every
                // image cell waits on the network. Any failure ends in the empty catch and the
                // cell stays blank.
                WebRequest req = WebRequest.Create(imgUri);
                using (WebResponse resp = req.GetResponse())
                using (Stream stream = resp.GetResponseStream())
                using (Image pimage = Image.FromStream(stream))
                {
                    Graphics g = e.Graphics;
                    g.SmoothingMode = SmoothingMode.AntiAlias;
                    if (strBgColor.Trim() != "")
                    {
                        // The fill covers the inner box grown back by the margins, which is the
                        // whole cell.
                        g.FillRectangle(new SolidBrush(Color.FromArgb(System.Convert.ToInt32(strBgColor.Trim().Split(',')[0]), System.Convert.ToInt32(strBgColor.Trim().Split(',')[1]), System.Convert.ToInt32(strBgColor.Trim().Split(',')[2]))), X-marginH, Y-marginV, (width+2*marginH), (height + 2 * marginV));
                    }

                    // Each side is clamped on its own to the smaller of image and box, and
                    // DrawImage stretches the image into that rectangle, so the aspect ratio is
                    // not kept. Example: a 300x100 image in a 200x150 box is drawn at 200x100.
                    int picHeight = 0, picWidth = 0;
                    //如果图片高大于设定高度，则取设定高度
                    if (pimage.Height < height)
                    {
                        picHeight = pimage.Height;
                    }
                    else
                    {
                        picHeight = height;
                    }

                    if (pimage.Width < width)
                    {
                        picWidth = pimage.Width;
                    }
                    else
                    {
                        picWidth = width;
                    }
                    //自动居中
                    X += (width - picWidth) / 2;
                    // For that example X gains (200-200)/2 = 0 and Y gains (150-100)/2 = 25.
                    Y += (height - picHeight) / 2;

                    g.DrawImage(pimage, new System.Drawing.Rectangle(X, Y, picWidth, picHeight));
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 打印条形码128码
        /// </summary>
        /// <param name="g"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void printBarCode(string code, System.Drawing.Printing.PrintPageEventArgs e, string fontFamily, int fontSize, string strFontStyle, string strAlign, int x, int y, int width, int height, bool showText)
        {
            // Only the size is normalised here. Encoding and drawing are left to
            // BarCode128.PrintBarcode, with the cell's font settings and the showText flag.
            if (width < 0)
            {
                width = -width;
            }
            if (height < 0)
            {
                height = -height;
            }
            BarCode128 barCode = new BarCode128();

            barCode.PrintBarcode(code, e.Graphics, fontFamily, fontSize, strFontStyle, strAlign, x, y, width, height, showText);
        }
        /// <summary>
        /// 打印13条形码
        /// </summary>
        /// <param name="code12Bit"></param>
        /// <param name="g"></param>
        /// <param name="frontSize"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        private void printBarCode13(string code12Bit, System.Drawing.Printing.PrintPageEventArgs e, int frontSize, int x, int y, int width, int height)
        {
            if (width < 0)
            {
                width = -width;
            }
            if (height < 0)
            {
                height = -height;
            }
            // The EAN-13 drawing gets the inner box as a rectangle plus the cell's font size; no
            // font family or style is passed.
            Rectangle rect = new Rectangle(x, y, width, height);
            
            BarCodeEAN13.Print_EAN13(code12Bit, e.Graphics, frontSize, rect);
        }

        /// <summary>
        /// 打印二维码
        /// </summary>
        /// <param name="strData"></param>
        /// <param name="e"></param>
        /// <param name="iLeft"></param>
        /// <param name="iTop"></param>
        private void printQRCode(System.Drawing.Printing.PrintPageEventArgs e, string strData, int X, int Y, int height, int width, string strBgColor,int marginH,int marginV)
        {
            try
            {
                if (width < 0)
                {
                    width = -width;
                }
                if (height < 0)
                {
                    height = -height;
                }
                // The QR image is built from the cell data with a logo location formed from
                // printUI.strHostUrl. Placement matches printImage: background over the whole
                // cell, each side clamped, then centred.
                Image t_Image = createQRCode.writeQRCode(strData, printUI.strHostUrl+"/upload/01/qr/logo/qrLogo.png");

                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                if (strBgColor.Trim() != "")
                {
                    g.FillRectangle(new SolidBrush(Color.FromArgb(System.Convert.ToInt32(strBgColor.Trim().Split(',')[0]), System.Convert.ToInt32(strBgColor.Trim().Split(',')[1]), System.Convert.ToInt32(strBgColor.Trim().Split(',')[2]))), X - marginH, Y - marginV, (width + 2 * marginH), (height + 2 * marginV));
                }

                int picHeight = 0, picWidth = 0;
                //如果图片高大于设定高度，则取设定高度
                if (t_Image.Height < height)
                {
                    picHeight = t_Image.Height;
                }
                else
                {
                    picHeight = height;
                }

                if (t_Image.Width < width)
                {
                    picWidth = t_Image.Width;
                }
                else
                {
                    picWidth = width;
                }
                //自动居中
                X += (width - picWidth) / 2;
                // Centring works as in printImage: half of each leftover dimension is added to X
                // and Y.
                Y += (height - picHeight) / 2;

                g.DrawImage(t_Image, new System.Drawing.Rectangle(X, Y, picWidth, picHeight));
                // Disposed after drawing. An exception before this line ends in the empty catch
                // and leaves the cell blank.
                t_Image.Dispose();
            }
            catch
            {
            }
        }
        /// <summary>
        /// 打印文字
        /// </summary>
        /// <param name="strTile"></param>
        /// <param name="strFontFamily"></param>
        /// <param name="fontSize"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="strColor"></param>
        /// <param name="e"></param>
        private void printText(string strTile, string strFontFamily,int fontSize, int x, int y,int width,int height,  string strColor,string strBgColor,string strAlign,string strValign, string fontStyle, System.Drawing.Printing.PrintPageEventArgs e,int marginV,int marginH)
        {
            if (width < 0)
            {
                width = -width;
            }
            if (height < 0)
            {
                height = -height;
            }
            // Turns the literal backslash-r backslash-n sequences stored in the XML text into real
            // line breaks.
            strTile=strTile.Replace("\\r\\n","\r\n");

            StringFormat StrFormat = new StringFormat();
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            
            // Unknown horizontal and vertical alignments fall back to centre, and an unknown
            // fontStyle falls back to regular.
            switch (strAlign)
            {
                case "left":
                    StrFormat.Alignment = StringAlignment.Near;
                     break;
                case "center":
                    StrFormat.Alignment = StringAlignment.Center;
                    break;
                case "right":
                    StrFormat.Alignment = StringAlignment.Far;
                    break;
                default:
                    StrFormat.Alignment = StringAlignment.Center;
                    break;
            }




            FontStyle fontStyleEnum;
            switch (fontStyle.ToLower())
            {
                case "bold":
                    fontStyleEnum = FontStyle.Bold;
                    break;
                case "regular":
                    fontStyleEnum = FontStyle.Regular;
                    break;
                case "underline":
                    fontStyleEnum = FontStyle.Underline;
                    break;
                case "strikeout":
                    fontStyleEnum = FontStyle.Strikeout;
                    break;
                case "italic":
                    fontStyleEnum = FontStyle.Italic;
                    break;
                default:
                    fontStyleEnum = FontStyle.Regular;
                    break;
            }



            switch (strValign)
            {
                case "top":
                    StrFormat.LineAlignment = StringAlignment.Near;
                       break;
                case "middle":
                    StrFormat.LineAlignment = StringAlignment.Center;
                    break;
                case "bottom":
                    StrFormat.LineAlignment = StringAlignment.Far;
                    break;
                default:
                    StrFormat.LineAlignment = StringAlignment.Center;
                    break;
            }
            // The layout box height is the inner height plus marginH, so text can extend into the
            // lower margin.
            RectangleF rect = new RectangleF(x,
                                            y,
                                            width,
                                            height + marginH);

            // Measured with a regular-style font at the requested size, ignoring fontStyleEnum. h
            // is how many measured line heights fit in the box, and w is the total width those
            // lines provide.
            float iFontWidth =e.Graphics.MeasureString(strTile,new Font(strFontFamily, fontSize)).Width;
            float iFontHeight = e.Graphics.MeasureString(strTile, new Font(strFontFamily, fontSize)).Height;
            double h= Math.Floor( Convert.ToDouble(height) / Convert.ToDouble(iFontHeight) );
            double w= Convert.ToDouble(width)*h;
            //如果一行一个字超出 表格宽度...则相应的调整文字宽度
            if (iFontWidth-w>0)
            {
                // Example: height 40 with a measured height of 18 gives h 2, and width 100 gives w
                // 200. A measured width of 250 exceeds that, so the size drops by 1 and the text
                // is measured again. A second drop of 1 is applied without measuring again, so
                // text shrinks by at most 2 points. If one line is taller than the box, h and w
                // are 0 and any text triggers the shrink.
                fontSize = fontSize - 1;

                iFontWidth = e.Graphics.MeasureString(strTile, new Font(strFontFamily, fontSize)).Width;
                iFontHeight = e.Graphics.MeasureString(strTile, new Font(strFontFamily, fontSize)).Height;
                 h = Math.Floor(Convert.ToDouble(height) / Convert.ToDouble(iFontHeight));
                w = Convert.ToDouble(width) * h;

                if (iFontWidth - w > 0)
                {
                    fontSize = fontSize - 1;
                }
            }
            //背景
            if (strBgColor.Trim() != "")
            {
                // The background covers the whole cell and is painted before the text, so the text
                // stays visible on top of it.
                g.FillRectangle(new SolidBrush(Color.FromArgb(System.Convert.ToInt32(strBgColor.Trim().Split(',')[0]), System.Convert.ToInt32(strBgColor.Trim().Split(',')[1]), System.Convert.ToInt32(strBgColor.Trim().Split(',')[2]))), x-marginH, y-marginV, (width+2*marginH), (height + 2 * marginV));
            }
            // 颜色
            Color clrText;
            if (strColor.Trim() == "")
            {
                clrText = Color.FromArgb(0, 0, 0);
            }
            else
            {
                // Text colour accepts the "#" HTML form through ColorTranslator, or "r,g,b", and
                // empty means black. The background colour above accepts only "r,g,b".
                if (strColor.StartsWith("#"))
                {
                    clrText = ColorTranslator.FromHtml(strColor);
                }
                else
                {
                    clrText = Color.FromArgb(System.Convert.ToInt32(strColor.Trim().Split(',')[0]), System.Convert.ToInt32(strColor.Trim().Split(',')[1]), System.Convert.ToInt32(strColor.Trim().Split(',')[2]));
                }
            }
            //画笔
            Brush brush = new SolidBrush(clrText);

            g.DrawString(strTile,//print string 
                           new Font(strFontFamily,//font family
                           fontSize,//font size
                           fontStyleEnum),//font style
                           brush,//brush color 
                           rect,//rectangle          
                           StrFormat);//string format  
        }


        /// <summary>
        /// 打印横线
        /// </summary>
        /// <param name="fontSize"></param>
        /// <param name="strColor"></param>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="dash"></param>
        /// <param name="e"></param>
        private void printLine(int fontSize, string strColor, int x, int y, int width, int height, DashStyle dashStyle, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (width < 0)
            {
                width = -width;
            }
            if (height < 0)
            {
                height = -height;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color clrLine;
            if (strColor.Trim() == "")
            {
                clrLine = Color.FromArgb(0, 0, 0);
            }
            else if (strColor.StartsWith("#"))
            {
                clrLine = ColorTranslator.FromHtml(strColor);
            }
            else
            {
                clrLine = Color.FromArgb(System.Convert.ToInt32(strColor.Trim().Split(',')[0]), System.Convert.ToInt32(strColor.Trim().Split(',')[1]), System.Convert.ToInt32(strColor.Trim().Split(',')[2]));
            }
            // The line sits at the vertical middle of the cell by integer division, so height 21
            // places it 10 units below y. It runs width units to the right of x, which already
            // includes marginH.
            y = y + height / 2;
            // fontSize doubles as the pen width, as in printVLine.
            Pen penLine = new Pen(clrLine, fontSize);
            penLine.DashStyle = dashStyle;
            g.DrawLine(penLine,
                        x,
                        y,
                        x + width,
                        y);
        }

        private void printVLine(int fontSize, string strColor, int x, int y, int width, int height, DashStyle dashStyle, System.Drawing.Printing.PrintPageEventArgs e)
        {
            if (width < 0)
            {
                width = -width;
            }
            if (height < 0)
            {
                height = -height;
            }
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            Color clrLine;
            if (strColor.Trim() == "")
            {
                clrLine = Color.FromArgb(0, 0, 0);
            }
            else if (strColor.StartsWith("#"))
            {
                clrLine = ColorTranslator.FromHtml(strColor);
            }
            else
            {
                clrLine = Color.FromArgb(System.Convert.ToInt32(strColor.Trim().Split(',')[0]), System.Convert.ToInt32(strColor.Trim().Split(',')[1]), System.Convert.ToInt32(strColor.Trim().Split(',')[2]));
            }
            // Mirror of printLine: a vertical line at the horizontal middle, so width 30 gives x +
            // 15, running height units down from y.
            x = x + width / 2;
            Pen penLine = new Pen(clrLine, fontSize);
            penLine.DashStyle = dashStyle;
            g.DrawLine(penLine,
                        x,
                        y,
                        x,
                        y + height);
        }

        /// <summary>
        /// 颜色，字符串转颜色
        /// </summary>
        /// <param name="color"></param>
        /// <returns></returns>
        public System.Drawing.Color FromHtmlColor(string color)
        {
            // Accepts "#rgb", "#rrggbb" or a colour name, with the leading # optional. Example:
            // "#f80" doubles each digit to ff, 88 and 00, giving 255, 136, 0.
            int red, green;
            int blue = 0;

            //Remove # if present 
            if (color.StartsWith("#"))
                color = color.TrimStart('#');

            //Convert RGB Values if 3 length 
            if (color.Length == 3)
            {
                char[] rgb = color.ToCharArray();

                red = Convert.ToInt32((rgb[0].ToString() + rgb[0].ToString()), 16);
                green = Convert.ToInt32((rgb[1].ToString() + rgb[1].ToString()), 16);
                blue = Convert.ToInt32((rgb[2].ToString() + rgb[2].ToString()), 16);

                return Color.FromArgb(red, green, blue);
            }

            //Convert RGB Values if 6 length 
            if (color.Length == 6)
            {
                // Six hex digits are split into pairs, and a non-hex digit throws from Convert.
                // Any other length goes to Color.FromName.
                char[] rgb = color.ToCharArray();
                red = Convert.ToInt32((rgb[0].ToString() + rgb[1].ToString()), 16);
                green = Convert.ToInt32((rgb[2].ToString() + rgb[3].ToString()), 16);
                blue = Convert.ToInt32((rgb[4].ToString() + rgb[5].ToString()), 16);

                return Color.FromArgb(red, green, blue);
            }
            //If named color value specified then return it 
            return Color.FromName(color);

        }
    }
}
