// A small replacement for the QR code encoder that PassKey's QrCodeControl calls: only the members
// it uses, handing the encoding itself to the QRCoder package.
using QRCoder;

namespace QRCodeEncoderLibrary
{
    public enum ErrorCorrection
    {
        L,
        M,
        Q,
        H,
    }

    public class QREncoder
    {
        public ErrorCorrection ErrorCorrection { get; set; } = ErrorCorrection.M;

        /// <summary>
        /// The code's modules, true for dark, without a quiet zone: [row, column].
        /// </summary>
        public bool[,] Encode(string text)
        {
            var level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), ErrorCorrection.ToString());
            using var data = QRCodeGenerator.GenerateQrCode(text, level, true, false, QRCodeGenerator.EciMode.Default, -1);
            // QRCoder surrounds the code with a quiet zone of 4 modules.
            const int border = 4;
            var size = data.ModuleMatrix.Count - 2 * border;
            var modules = new bool[size, size];
            for (var row = 0; row < size; row++)
                for (var column = 0; column < size; column++)
                    modules[row, column] = data.ModuleMatrix[row + border][column + border];
            return modules;
        }
    }
}
