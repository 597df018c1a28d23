/*
 * Runs printing against a stub HTTP server shared by all tests. Each test points printUI's host
 * URL at the server, renders through the Print helper, then checks the returned message and dark
 * regions of the page bitmaps. The tests cover layout printing, failure messages, heartbeat, image
 * cells and QR logos.
 */
using System;
using System.Drawing;
using Xunit;
using static alteLio.Tests.Helpers;

namespace alteLio.Tests
{
    public class ServiceTests : IClassFixture<StubServer>
    {
        private readonly StubServer server;

        public ServiceTests(StubServer server)
        {
            this.server = server;
            // The host URL is static, and one test points it at a dead port. xUnit builds a new
            // instance for every test, so resetting it here keeps that change from leaking into
            // later tests.
            printUI.strHostUrl = server.Url;
        }

        [Fact]
        public void PrintDataPrintsTheServersLayout()
        {
            string message;
            Bitmap[] pages = Print(c => c.PrintData("table"), out message);

            Assert.Equal("", message);
            Assert.Equal(2, pages.Length);
            Assert.True(Dark(pages[0], 225, 240, 150, 110));
        }

        [Fact]
        public void FailedCallsReturnTheirMessageAndPrintNothing()
        {
            string message;
            Assert.Empty(Print(c => c.PrintData("nokey"), out message));
            Assert.Contains("nokey", message);

            // Nothing answers on port 1, so this failure comes from the connection, not from a
            // server reply.
            printUI.strHostUrl = "http://127.0.0.1:1";
            Assert.Empty(Print(c => c.PrintData("table"), out message));
            Assert.NotEqual("", message);
            // Heartbeat also returns text instead of throwing when the host is unreachable.
            Assert.NotEqual("", new printUI().heartbeat());
        }

        [Fact]
        public void HeartbeatAnswers()
        {
            DateTime time;
            Assert.True(DateTime.TryParse(new printUI().heartbeat(), out time));
        }

        [Fact]
        public void ImagesAndTheQRLogoComeFromTheServer()
        {
            string message;
            string image = Td("image", server.Url + "/upload/01/img/sample.png", 100, 40);
            string notImage = Td("image", server.Url + "/data/string.xml", 100, 40);
            // Each image's response is closed, read or not, or the third waits for a free connection until it times out.
            Bitmap[] pages = Print(c => c.Print("<print>" + Table(200, notImage + notImage + image, image + image + image) + "</print>"), out message);
            Assert.True(Dark(pages[0], 210, 10, 100, 40));
            Assert.True(Dark(pages[0], 210, 50, 100, 40));

            printUI.QRCodeSet = new QRSetModel { ErrorCorrect = "H", QRCodeScale = 4, QRCodeVersion = 0, showLogo = true };
            Bitmap withLogo = (Bitmap)createQRCode.writeQRCode("alteLio", server.Url + "/upload/01/qr/logo/qrLogo.png");
            printUI.QRCodeSet.showLogo = false;
            Bitmap withoutLogo = (Bitmap)createQRCode.writeQRCode("alteLio", null);
            // Size and offset give the centred square; a width of 200 gives size 50 at offset 75.
            int size = withLogo.Width / 4, at = (withLogo.Width - size) / 2;
            // With the logo drawn, the centre square is not dark.
            Assert.False(Dark(withLogo, at, at, size, size));
            // Like image cells, the logo is fetched over http only.
            printUI.QRCodeSet.showLogo = true;
            // The file URL is not fetched, so the centre stays dark, the same as with no logo.
            Assert.True(Dark((Bitmap)createQRCode.writeQRCode("alteLio", "file://" + Repo("stubs/upload/01/qr/logo/qrLogo.png")), at, at, size, size));
            Assert.True(Dark(withoutLogo, at, at, size, size));
        }
    }
}
