// Stand-in for ZXing.Net.Mobile.Forms (no registry here serves it): the barcode view, encoded through ZXing.Net.
using ZXing;
using ZXing.Common;
using Xamarin.Forms;

namespace ZXing.Net.Mobile.Forms
{
    public class ZXingBarcodeImageView : Image
    {
        BarcodeFormat _barcodeFormat;
        string _barcodeValue;
        EncodingOptions _barcodeOptions = new EncodingOptions();

        public BarcodeFormat BarcodeFormat { get => _barcodeFormat; set { _barcodeFormat = value; Encode(); } }

        public string BarcodeValue { get => _barcodeValue; set { _barcodeValue = value; Encode(); } }

        public EncodingOptions BarcodeOptions { get => _barcodeOptions; set { _barcodeOptions = value; Encode(); } }

        /// <summary>
        /// The encoded barcode, one bit a module; null until there is a value.
        /// </summary>
        public BitMatrix Matrix { get; private set; }

        void Encode()
        {
            Matrix = string.IsNullOrEmpty(_barcodeValue) ? null
                : new MultiFormatWriter().encode(_barcodeValue, _barcodeFormat, _barcodeOptions.Width, _barcodeOptions.Height, _barcodeOptions.Hints);
        }
    }
}
