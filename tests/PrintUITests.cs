/*
 * Drives printUI end to end with the preview controller from Helpers and checks the page images:
 * where ink lands, how many pages come out and their size, plus the IObjectSafety answers.
 */
using System;
using System.Drawing;
using System.IO;
using Xunit;
using static alteLio.Tests.Helpers;

namespace alteLio.Tests
{
    public class PrintUITests
    {
        [Fact]
        public void TableJobPrintsEveryCellType()
        {
            string message;
            // The first table of table.xml fills page one at 400 by 500. Each box below must hold
            // ink from the named cell type, and the area under the table must hold none.
            Bitmap[] pages = Print(c => c.Print(File.ReadAllText(Repo("stubs/data/table.xml"))), out message);

            Assert.Equal("", message);
            Assert.Equal(2, pages.Length);
            Assert.Equal(new Size(400, 500), pages[0].Size);
            Bitmap page = pages[0];
            Assert.True(Dark(page, 100, 15, 200, 30), "text");
            Assert.True(Dark(page, 10, 83, 380, 4), "line");
            Assert.True(Dark(page, 50, 95, 300, 50), "barcode");
            Assert.True(Dark(page, 60, 150, 280, 15), "barcode text");
            Assert.True(Dark(page, 90, 175, 220, 50), "barcode0");
            Assert.True(Dark(page, 20, 250, 180, 70), "barcode13");
            Assert.True(Dark(page, 225, 240, 150, 110), "qrcode");
            Assert.True(Dark(page, 195, 365, 10, 50), "vline");
            Assert.True(Dark(page, 10, 423, 380, 4), "dashdotline");
            Assert.False(Dark(page, 10, 440, 380, 50), "below the table");
            // The second table starts a new page at its top margin.
            Assert.True(Dark(pages[1], 10, 10, 380, 40), "second table");
        }

        [Fact]
        public void RowsPastThePaperHeightGoOnTheNextPage()
        {
            string message;
            // Rows are 40 high from a top margin of 10 on 100-high paper: rows at 10 and 50 fit,
            // the third moves to page two at y 10, and page two has nothing at 50.
            Bitmap[] pages = Print(c => c.Print("<print>" + Table(100, Td("text", "one", 100, 40), Td("text", "two", 100, 40), Td("text", "three", 100, 40)) + "</print>"), out message);

            Assert.Equal("", message);
            Assert.Equal(2, pages.Length);
            Assert.True(Dark(pages[0], 10, 50, 100, 40));
            Assert.True(Dark(pages[1], 10, 10, 100, 40));
            Assert.False(Dark(pages[1], 10, 50, 100, 40));

            // Each table prints on its own paper and breaks at its own height.
            pages = Print(c => c.Print("<print>" + Table(100, Td("text", "one", 100, 40)) + Table(200, Td("text", "a", 100, 40), Td("text", "b", 100, 40), Td("text", "c", 100, 40)) + "</print>"), out message);
            // The second table's paper is 200 high, so its three rows at 10, 50 and 90 fit on one
            // 300 by 200 page.
            Assert.Equal(2, pages.Length);
            Assert.Equal(new Size(300, 200), pages[1].Size);
            Assert.True(Dark(pages[1], 10, 90, 100, 40));
        }

        [Fact]
        public void BrokenLayoutPrintsNoPage()
        {
            string message;
            // A parse failure returns before printing, so there are no page images.
            Assert.Empty(Print(c => c.Print("<print><table"), out message));
            Assert.StartsWith("XML文档解析失败：", message);
            Assert.Empty(Print(c => c.PrintString("<print><stringBlock>"), out message));
            Assert.StartsWith("XML文档解析失败：", message);
            // A colour that can't be read fails while the page prints; the error is returned.
            Print(c => c.Print("<print>" + Table(200, Td("text", "a", 100, 40).Replace("color=''", "color='bad'")) + "</print>"), out message);
            // color='bad' gets through parsing, throws inside PrintPage, and Run returns the
            // exception message.
            Assert.NotEqual("", message);
        }

        [Fact]
        public void StringJobPrintsOneBlockAPage()
        {
            string message;
            // string.xml's two blocks print on two pages. The box at 110 has ink on page one only,
            // and page two has text near 70.
            Bitmap[] pages = Print(c => c.PrintString(File.ReadAllText(Repo("stubs/data/string.xml"))), out message);

            Assert.Equal("", message);
            Assert.Equal(2, pages.Length);
            Assert.True(Dark(pages[0], 30, 110, 380, 30));
            Assert.False(Dark(pages[1], 30, 110, 380, 30));
            Assert.True(Dark(pages[1], 30, 70, 200, 30));

            // Bold text is measured bold: too wide for 380, it wraps onto a second line that shows.
            pages = Print(c => c.PrintString("<print><stringBlock><item style='font-weight:bold;font-size:12pt;top:20px;left:10px'>Deliver to Zhang San, No. 12 Example Road</item></stringBlock></print>"), out message);
            // The box starts at y 41, below the first line at top 20, so ink there shows the
            // wrapped second line.
            Assert.True(Dark(pages[0], 10, 41, 370, 15));
        }

        [Fact]
        public void ObjectSafetyAllowsScriptingOnly()
        {
            IObjectSafety safety = new printUI();
            Guid iid = Guid.Empty;
            int supported = 0, enabled = 0;

            // Both options are reported as 3. A mask of 3 is accepted, and 4, outside the
            // supported bits, gives E_FAIL.
            Assert.Equal(0, safety.GetInterfaceSafetyOptions(ref iid, ref supported, ref enabled));
            Assert.Equal(new[] { 3, 3 }, new[] { supported, enabled });
            Assert.Equal(0, safety.SetInterfaceSafetyOptions(ref iid, 3, 3));
            Assert.Equal(unchecked((int)0x80004005), safety.SetInterfaceSafetyOptions(ref iid, 4, 4));
        }
    }
}
