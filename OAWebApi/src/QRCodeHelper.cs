/*
 * Encodes a token string as a QR code at the highest error-correction level and returns the image
 * as PNG bytes.
 */
using QRCoder;

namespace OAWebAPI
{
    public static class QrCodeHelper
    {
        public static byte[] GenerateQrToken(string token)
        {
            using (var qrGenerator = new QRCodeGenerator())
            {
                using (var qrCodeData = qrGenerator.CreateQrCode(token, QRCodeGenerator.ECCLevel.H))
                {
                    var qrCode = new PngByteQRCode(qrCodeData);
                    // 3 is the pixel size of each QR module, so the image grows with the token's
                    // length.
                    var imageBytes = qrCode.GetGraphic(3); // PNG byte[]
                    return imageBytes;
                }
            }
        }
    }
}
