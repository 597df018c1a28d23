/*
 * Renders a QR code into a new bitmap from the static printUI.QRCodeSet, so whatever the last
 * parsed job stored there applies to every later call. The ZXing matrix is painted module by
 * module at the configured scale, and when showLogo is set an image from an http or https address
 * is drawn over the center.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace alteLio
{
    /// <summary>
    /// 按 printUI.QRCodeSet 的设置生成二维码图片
    /// </summary>
    public class createQRCode
    {
        /// <summary>
        /// 生成 strData 的二维码；QRCodeSet.showLogo 时把 strLogoUrl 的图片画在中间
        /// </summary>
        public static Image writeQRCode(string strData, string strLogoUrl)
        {
            QRSetModel set = printUI.QRCodeSet;
            Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
            hints[EncodeHintType.CHARACTER_SET] = "UTF-8";
            hints[EncodeHintType.ERROR_CORRECTION] = set.ErrorCorrect;
            // A version of 0 or less adds no version hint and leaves the choice of version to
            // ZXing.
            if (set.QRCodeVersion > 0)
            {
                hints[EncodeHintType.QR_VERSION] = set.QRCodeVersion;
            }
            BitMatrix matrix = new QRCodeWriter().encode(strData, BarcodeFormat.QR_CODE, 0, 0, hints);

            int scale = set.QRCodeScale;
            // Each module becomes a scale-by-scale square, so a 45-module matrix at scale 3 gives
            // a 135 px image.
            Bitmap image = new Bitmap(matrix.Width * scale, matrix.Height * scale);
            Graphics g = Graphics.FromImage(image);
            g.Clear(Color.White);
            for (int y = 0; y < matrix.Height; y++)
            {
                for (int x = 0; x < matrix.Width; x++)
                {
                    if (matrix[x, y])
                    {
                        g.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
                    }
                }
            }
            Uri logoUri;
            if (set.showLogo && Uri.TryCreate(strLogoUrl, UriKind.Absolute, out logoUri)
                && (logoUri.Scheme == Uri.UriSchemeHttp || logoUri.Scheme == Uri.UriSchemeHttps))
            {
                // If the logo can't be fetched or read, the code is returned without it.
                try
                {
                    using (WebResponse response = WebRequest.Create(logoUri).GetResponse())
                    using (Image logo = Image.FromStream(response.GetResponseStream()))
                    {
                        // The logo is a quarter of the image width and centered: a 135 px image
                        // gets a 33 px logo at (51, 51).
                        int size = image.Width / 4;
                        g.DrawImage(logo, (image.Width - size) / 2, (image.Height - size) / 2, size, size);
                    }
                }
                catch
                {
                }
            }
            g.Dispose();
            return image;
        }
    }
}
