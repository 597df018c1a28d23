/*
 * Checks the barcode and QR code drawers by rendering them into bitmaps and reading them back with
 * ZXing's BarcodeReader.
 */
using System.Drawing;
using Xunit;
using ZXing;

namespace alteLio.Tests
{
    public class CodeTests
    {
        /// <summary>
        /// The white fill gives the decoder and the row checks a light background, because the
        /// drawers paint only the dark parts.
        /// </summary>
        private static Bitmap Draw(int width, int height, System.Action<Graphics> draw)
        {
            Bitmap image = new Bitmap(width, height);
            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.White);
            draw(g);
            return image;
        }

        private static string Decode(Bitmap image, BarcodeFormat format)
        {
            BarcodeReader reader = new BarcodeReader();
            // Only the expected format is tried. When nothing decodes, null is returned and
            // Assert.Equal reports the mismatch.
            reader.Options.PossibleFormats = new[] { format };
            reader.Options.TryHarder = true;
            Result result = reader.Decode(image);
            return result == null ? null : result.Text;
        }

        [Fact]
        public void Ean13AddsTheCheckDigit()
        {
            Bitmap image = Draw(300, 120, g => BarCodeEAN13.Print_EAN13("690123456789", g, 10, new Rectangle(30, 10, 240, 100)));
            // Weights 1, 3, 1, 3 over 690123456789 give 128, so the check digit is 2.
            Assert.Equal("6901234567892", Decode(image, BarcodeFormat.EAN_13));
        }

        [Fact]
        public void Code128DrawsTextUnderTheBarsOnlyWhenAsked()
        {
            Bitmap withText = Draw(360, 100, g => new BarCode128().PrintBarcode("ALT-2026-0001", g, "Serif", 10, "bold", "center", 30, 0, 300, 100, true));
            Bitmap barsOnly = Draw(360, 100, g => new BarCode128().PrintBarcode("ALT-2026-0001", g, "Serif", 10, "bold", "center", 30, 0, 300, 100, false));

            // Without text the bars reach the bottom, so rows 0 and 97 match; with text, row 97
            // lies in the text band. The text doesn't change the bars' horizontal layout, so row 0
            // matches between the two images.
            Assert.Equal("ALT-2026-0001", Decode(barsOnly, BarcodeFormat.CODE_128));
            Assert.Equal(Row(barsOnly, 0), Row(barsOnly, 97));
            Assert.NotEqual(Row(withText, 0), Row(withText, 97));
            Assert.Equal(Row(barsOnly, 0), Row(withText, 0));
        }

        private static string Row(Bitmap image, int y)
        {
            char[] row = new char[image.Width];
            for (int x = 0; x < image.Width; x++)
            {
                // Each pixel becomes '#' when dark and a space otherwise, so two rows can be
                // compared as strings.
                row[x] = image.GetPixel(x, y).GetBrightness() < 0.5 ? '#' : ' ';
            }
            return new string(row);
        }

        [Fact]
        public void QRCodeFollowsQRCodeSet()
        {
            // QRCodeSet is static and the parser writes it too, so this test sets every field it
            // relies on; no logo URL is given, so nothing is fetched.
            printUI.QRCodeSet = new QRSetModel { ErrorCorrect = "H", QRCodeScale = 3, QRCodeVersion = 5, showLogo = false };
            Image image = createQRCode.writeQRCode("alteLio 打印 ALT-2026-0001", null);

            // Version 5 has 37 modules a side, with a quiet zone of 4 on each side.
            Assert.Equal((37 + 8) * 3, image.Width);
            Assert.Equal("alteLio 打印 ALT-2026-0001", Decode((Bitmap)image, BarcodeFormat.QR_CODE));
        }
    }
}
