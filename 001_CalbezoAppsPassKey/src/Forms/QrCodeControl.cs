/*
 * Shows a text as a QR code in a fixed 500×500 dialog that closes itself after a given number of
 * milliseconds. The constructor renders the code as the control's background and starts a timer
 * whose single tick gives the host window an OK result. ShowQrCode shows the dialog modally and
 * disposes the bitmap once it returns.
 */
using Calbezo.Apps.PassKey.Forms;
using Calbezo.Apps.PassKey.Properties;
using Calbezo.Common.Forms;
using Calbezo.Common.Library;

using QRCodeEncoderLibrary;

using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using Timer = System.Windows.Forms.Timer;

namespace Calbezo.Apps.PassKey.src.Forms
{
    public class QrCodeControl : UserControl, IYWindow
    {

        #region Properties

        #region IYWindow

        public Icon Icon { get { return Resources.Icon; } }
        public YWindow Window
        {
            get
            {
                if (_window == null || _window.IsDisposed) { _window = YWindow.FromControl(this); }
                return _window;
            }
            set
            {
                if (_window != value) { _window = value; }
            }
        }

        #endregion

        #endregion

        #region Fields

        #region IYWindow

        private YWindow _window = null;

        #endregion

        #region Designer fields

        private System.ComponentModel.IContainer components = null;

        #endregion

        #endregion

        public QrCodeControl(string qrCodeText, int duration)
        {
            InitializeComponent();

            Text = MainControl.AppTitle;
            // This is null when the text is null or empty, so the dialog is then blank.
            BackgroundImage = _generateQrCode(qrCodeText);

            // The duration is in milliseconds, and the WinForms Timer rejects an interval below 1.
            Timer timer = new()
            {
                Interval = duration
            };

            timer.Tick += (object? s, EventArgs e) =>
            {
                // The timer is stopped first so the tick runs only once.
                timer.Stop();
                Window.DialogResult = DialogResult.OK;
            };

            timer.Start();
        }

        #region Public methods

        static public void ShowQrCode(string qrCodeText, int duration)
        {
            QrCodeControl qrCode = new(qrCodeText, duration);
            YWindow.FromControl(qrCode).ShowDialog();
            // The bitmap is disposed only after the modal dialog returns, and the null check
            // covers empty text.
            qrCode.BackgroundImage?.Dispose();
        }

        #endregion

        #region Internal methods
        static private Bitmap? _generateQrCode(string qrCodeText)
        {
            if (qrCodeText.IsNullOrEmpty())
            {
                return null;
            }

            // set up the qrcode encoder
            QREncoder qrEncoder = new QREncoder()
            {
                ErrorCorrection = ErrorCorrection.H,
            };

            bool[,] qrCodeData = qrEncoder.Encode(qrCodeText);
            // Each module is drawn 100 pixels wide with a 50-pixel margin, and the Zoom layout
            // shrinks the result into the 500×500 control.
            QRSaveBitmapImage qrSaveBitmapImage = new(qrCodeData)
            {
                ModuleSize = 100,
                QuietZone = 50
            };

            MemoryStream ms = new();

            qrSaveBitmapImage.SaveQRCodeToImageFile(ms, ImageFormat.Bmp);
            // The stream is rewound so that decoding starts at the beginning of the bitmap that
            // was just written.
            ms.Position = 0;
            // The stream is left open, because Image.FromStream needs it for as long as the bitmap
            // is in use.
            return (Bitmap)Image.FromStream(ms);
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // QrCodeControl
            // 
            this.AutoScaleDimensions = new SizeF(7F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImageLayout = ImageLayout.Zoom;
            this.MaximumSize = new Size(500, 500);
            this.MinimumSize = new Size(500, 500);
            this.Name = "QrCodeControl";
            this.Size = new Size(500, 500);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
