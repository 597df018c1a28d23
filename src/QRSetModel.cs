/*
 * Holds QR code settings: error correction level, scale, version and a show-logo flag.
 */
namespace alteLio
{
    public class QRSetModel
    {
        public string ErrorCorrect { get; set; }

        public int QRCodeScale { get; set; }

        public int QRCodeVersion { get; set; }

        public bool showLogo { get; set; }
    }
}
