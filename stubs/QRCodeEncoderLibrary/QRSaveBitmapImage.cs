// Part of the small QR code encoder replacement (see QREncoder.cs): draws the modules as an image.
using System.Drawing;
using System.Drawing.Imaging;

namespace QRCodeEncoderLibrary
{
    public class QRSaveBitmapImage
    {
        private readonly bool[,] _modules;

        public QRSaveBitmapImage(bool[,] modules)
        {
            _modules = modules;
        }

        /// <summary>
        /// Pixels per module.
        /// </summary>
        public int ModuleSize { get; set; } = 2;

        /// <summary>
        /// Pixels of white border around the code.
        /// </summary>
        public int QuietZone { get; set; } = 8;

        public void SaveQRCodeToImageFile(Stream stream, ImageFormat format)
        {
            var count = _modules.GetLength(0);
            var side = count * ModuleSize + 2 * QuietZone;
            using var bitmap = new Bitmap(side, side);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.Clear(Color.White);
                for (var row = 0; row < count; row++)
                    for (var column = 0; column < count; column++)
                        if (_modules[row, column])
                            graphics.FillRectangle(Brushes.Black, QuietZone + column * ModuleSize, QuietZone + row * ModuleSize, ModuleSize, ModuleSize);
            }
            bitmap.Save(stream, format);
        }
    }
}
