/*
 * Shows a barcode in a popup, raising screen brightness to maximum while the popup is visible and
 * restoring the earlier level when it closes. OnAppearing saves the current brightness into
 * tempBrightness, and both ClosePopup and OnDisappearing read it back. The barcode is made visible
 * half a second after construction. Tapping rotates it in 90-degree steps and re-anchors it
 * vertically to match.
 */
using MvvmHelpers;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Services;
using System;
using System.Threading.Tasks;
using Ticketing.Mobile.Core.Services.Interface;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Ticketing.Mobile.Core.Dialogs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BarcodePopupPage : PopupPage
    {
        readonly IBrightnessService _brightnessService;


        /// <summary>
        /// Holds the brightness read on appearing, so that both close paths restore the same level.
        /// </summary>
        float tempBrightness
        {
            get => _tempBrightness;
            set
            {
                // Skips raising PropertyChanged when the value is unchanged.
                if (_tempBrightness == value)
                    return;
                _tempBrightness = value;
                this.OnPropertyChanged();
            }
        }
        float _tempBrightness;

        public BarcodePopupPage(string code)
        {
            InitializeComponent();
            barcodeView.BarcodeValue = code;
            // Started without awaiting, so the constructor returns while the 500 ms delay runs;
            // the view is then set visible.
            DisplayBarcode().SafeFireAndForget();
            _brightnessService = DependencyService.Get<IBrightnessService>();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Read before the line below overwrites it; reading afterwards would save 1.
            tempBrightness = _brightnessService.GetBrightness();
            _brightnessService.SetBrightness(1); //set brightness to maximum
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // The back button and a background tap close the popup without ClosePopup.
            _brightnessService.SetBrightness(tempBrightness);
        }
        async Task DisplayBarcode()
        {
            await Task.Delay(500);
            barcodeView.IsVisible = true;
        }
        void ClosePopup(object sender, EventArgs e)
        {
            // Restore before popping; OnDisappearing writes the saved brightness back again.
            _brightnessService.SetBrightness(tempBrightness);
            PopupNavigation.Instance.PopAsync();
        }
        void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Cycles through 0, 90, 180 and 270; a tap at 270 resets to 0 rather than reaching
            // 360.
            if (barcodeView.Rotation == 270)
                barcodeView.Rotation = 0;
            else
                barcodeView.Rotation += 90;

            // Sideways angles (90, 270) fill the height; 0 anchors at the top and 180 at the
            // bottom.
            if (barcodeView.Rotation == 90 || barcodeView.Rotation == 270)
            {
                barcodeView.VerticalOptions = LayoutOptions.FillAndExpand;

            } else 
            if (barcodeView.Rotation == 0)
            {
                barcodeView.VerticalOptions = LayoutOptions.StartAndExpand;
            }
            else
            {

                barcodeView.VerticalOptions = LayoutOptions.EndAndExpand;
            }
        }
    }
}
