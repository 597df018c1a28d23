/*
 * Checks the XML parsers directly: how ParseXML.GetData fills tables, rows, cells and the shared
 * QR settings, which messages it returns for broken input, how ParseStringXML reads item styles
 * and how PrintClass reads HTML colors.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;
using static alteLio.Tests.Helpers;

namespace alteLio.Tests
{
    public class ParseTests
    {
        /// <summary>
        /// Returns only the message; the parser fills the tables into the list the caller passes.
        /// </summary>
        private static string GetData(string xml, List<TableModel> tables)
        {
            string message;
            new ParseXML().GetData(tables, xml, out message);
            return message;
        }

        [Fact]
        public void TablesRowsAndCellsAreRead()
        {
            List<TableModel> tables = new List<TableModel>();
            // The first table comes from the Table helper, with a text cell that has a dashed
            // bottom border, an empty line cell and an empty row; the second table sets its own
            // margins and leaves out landscape.
            string xml = "<print>" + Table(200, Td("text", "a", 100, 40, "isborder:true;style:DASH;bwidth:2") + Td("line", "", 50, 40), "")
                + "<table margin-left='-1' margin-top='5' margin-bottom='7' width='300' height='400'><tr height='30'>" + Td("qrcode", "q", 80, 30) + "</tr></table></print>";

            Assert.Equal("", GetData(xml, tables));
            Assert.Equal(2, tables.Count);
            // margin_bottom is 20 when the attribute is absent, as in the Table helper.
            Assert.Equal(20, tables[0].margin_bottom);
            Assert.False(tables[0].landscape);
            // The second row holds no td and is dropped.
            Assert.Single(tables[0].trModelList);
            TdModel cell = tables[0].trModelList[0].tdModelList[0];
            Assert.Equal(2, tables[0].trModelList[0].tdModelList.Count);
            // The parser lowercases the font family and the border style, reads bwidth as the
            // width and takes the color from the td's borderColor attribute.
            Assert.Equal("serif", cell.fontFamily);
            Assert.True(cell.border_bottom.isBorder);
            Assert.Equal("dash", cell.border_bottom.borderStyle);
            Assert.Equal(2, cell.border_bottom.borderWidth);
            Assert.Equal("0,0,255", cell.border_bottom.borderColor);
            Assert.False(cell.border_top.isBorder);
            // A negative margin is kept as given.
            Assert.Equal(-1, tables[1].margin_left);
            Assert.Equal(7, tables[1].margin_bottom);
            // Without the landscape attribute a table prints landscape.
            Assert.True(tables[1].landscape);
            Assert.Equal("qrcode", tables[1].trModelList[0].tdModelList[0].dataType);
        }

        [Fact]
        public void QRCodeSetIsReadOrFallsBack()
        {
            string table = Table(200, Td("text", "a", 100, 40));
            // All four attributes are stored as given, including a version of 0.
            GetData("<print><qrcodeset ErrorCorrect='H' QRCodeScale='6' QRCodeVersion='0' ShowLogo='true'/>" + table + "</print>", new List<TableModel>());
            Assert.Equal("H", printUI.QRCodeSet.ErrorCorrect);
            Assert.Equal(6, printUI.QRCodeSet.QRCodeScale);
            Assert.Equal(0, printUI.QRCodeSet.QRCodeVersion);
            Assert.True(printUI.QRCodeSet.showLogo);

            // Without ShowLogo the logo shows and the other attributes are kept.
            GetData("<print><qrcodeset ErrorCorrect='L' QRCodeScale='6' QRCodeVersion='2'/>" + table + "</print>", new List<TableModel>());
            Assert.Equal(new object[] { "L", 6, 2, true }, new object[] { printUI.QRCodeSet.ErrorCorrect, printUI.QRCodeSet.QRCodeScale, printUI.QRCodeSet.QRCodeVersion, printUI.QRCodeSet.showLogo });

            // Leaving out QRCodeScale resets the whole set to M, 4, 4 and no logo, even though
            // ErrorCorrect and ShowLogo are given.
            GetData("<print><qrcodeset ErrorCorrect='L' QRCodeVersion='2' ShowLogo='true'/>" + table + "</print>", new List<TableModel>());
            Assert.Equal("M", printUI.QRCodeSet.ErrorCorrect);
            Assert.Equal(4, printUI.QRCodeSet.QRCodeScale);
            Assert.Equal(4, printUI.QRCodeSet.QRCodeVersion);
            Assert.False(printUI.QRCodeSet.showLogo);
        }

        [Fact]
        public void BrokenXmlAndMissingTableReturnMessages()
        {
            // Malformed XML gives the prefix followed by the parser's error, and well-formed XML
            // with no table gives the fixed data-error text.
            Assert.StartsWith("XML文档解析失败：", GetData("<print><table>", new List<TableModel>()));
            Assert.Equal("XML文档解析失败：数据错误！", GetData("<print/>", new List<TableModel>()));
        }

        [Fact]
        public void StringItemStyleIsRead()
        {
            List<StringModel> blocks = new List<StringModel>();
            string message;
            // The first item has every style key and the second only top; the second block is
            // empty.
            new ParseStringXML().GetStringBlockData(blocks, "<print><stringBlock><item style='font-weight:Bold;font-size:12pt;top:20px;left:30px'>a</item>"
                + "<item style='top:5px;'>b</item></stringBlock><stringBlock/></print>", out message);

            Assert.Equal("", message);
            // The empty stringBlock still counts as a block.
            Assert.Equal(2, blocks.Count);
            StringItemModel first = blocks[0].expressItemModelList[0], second = blocks[0].expressItemModelList[1];
            // Bold is lowercased, the pt and px units are dropped, and an item without font-size
            // gets 14.
            Assert.Equal(new object[] { "a", "bold", 12, 20, 30 }, new object[] { first.data, first.fontStyle, first.fontSize, first.top, first.left });
            Assert.Equal(14, second.fontSize);
            Assert.Equal(5, second.top);
        }

        [Fact]
        public void FromHtmlColorReadsShortLongAndNamedColours()
        {
            PrintClass print = new PrintClass();
            // Three-digit hex, six-digit hex and color names are all read.
            Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), print.FromHtmlColor("#f00").ToArgb());
            Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), print.FromHtmlColor("#00ff00").ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), print.FromHtmlColor("Blue").ToArgb());
        }
    }
}
