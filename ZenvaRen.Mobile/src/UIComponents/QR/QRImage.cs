/*
 * Shows a QR code for a string set through a bindable property. Whenever that property changes,
 * the property-change override either clears the image source when the string is null or encodes
 * it at error-correction level H into PNG bytes and sets those as the source.
 */
using QRCoder;
using System.IO;

namespace ZenvaRen.Mobile.UIComponents.QR
{
    public class QRImage : Image
    {
        
        public static readonly BindableProperty CodeProperty = BindableProperty.Create(
            propertyName: "Code", 
            returnType: typeof(string),
            declaringType: typeof(QRImage),
            defaultValue: default(string));

        /// <summary>
        /// Code to be QR  
        /// </summary>
        public string Code
        {
            get => (string)GetValue(CodeProperty);
            set => SetValue(CodeProperty, value);
        }

        public void GenerateQRImage()
        {
            using var qrGenerator = new QRCodeGenerator();
            using var qrCodeData = qrGenerator.CreateQrCode(Code, QRCodeGenerator.ECCLevel.H);
            using var qrCode = new PngByteQRCode(qrCodeData);

            // Each QR module becomes a 20-by-20 pixel block. The stream factory below captures
            // these bytes and wraps them in a new MemoryStream each time the source is read.
            byte[] qrCodeBytes = qrCode.GetGraphic(20);
            
            //hack, to enable changing value (deep clone)
            this.Source = ImageSource.FromStream(() => new MemoryStream(qrCodeBytes));
        }
        
        protected override void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (propertyName == CodeProperty.PropertyName)
            {
                if(Code == null)
                {
                    this.Source = null;
                }
                else
                {
                    GenerateQRImage();
                }

            }
            // The base call runs after the source is updated, so property-change listeners are
            // still notified.
            base.OnPropertyChanged(propertyName);
        }
    }
}
