/*
 * Sends a password reset request for the typed email to the portal whose id the caller passes on
 * navigation, and closes the screen once the request succeeds. Prepare has to run before Submit
 * executes so PortalId holds the target portal; until then it is 0.
 */
namespace Ticketing.Mobile.Core.ViewModels
{
    using System.Threading.Tasks;

    using MvvmCross.Commands;

    using Ticketing.Mobile.Common.Dto;
    using Ticketing.Mobile.Core.Network;
    using Services.Interface;

    using Xamarin.Essentials;

    public class ForgotPasswordViewModel : BaseViewModel<int>
    {
        #region Properties

        int portalId;

        /// <summary>
        /// Private, so only Prepare sets it; it carries the portal id into every reset request.
        /// </summary>
        int PortalId { get => portalId; set { if (portalId == value) return; portalId = value; RaisePropertyChanged(nameof(PortalId)); } }

        string email;
        
        public string Email { get => email; set { if (Equals(email, value)) return; email = value; RaisePropertyChanged(nameof(Email)); } }

        MvxAsyncCommand submit;

        public MvxAsyncCommand Submit { get => submit; set { if (Equals(submit, value)) return; submit = value; RaisePropertyChanged(nameof(Submit)); } }

        #endregion Properties

        #region Methods

        public override void Prepare(int parameter)
        {
            PortalId = parameter;
        }

        #endregion

        #region Constructors

        public ForgotPasswordViewModel()
        {
            Submit = new MvxAsyncCommand(SubmitAsync);
        }

        #endregion

        #region Other Handlers
        async Task SubmitAsync()
        {
            var forgotPassDto = new ForgotPasswordDto
            {
                Email = Email,
                EmailBody = string.Empty,
                EmailSubject = string.Empty,
                ExpiryPeriod = 0,
                ResetPasswordPageUrl = string.Empty
            };

            // When the result does not report success, the view model stays open, so the user can
            // edit the email and submit again.
            var  res = await TryDataProcessing(x => x.ForgotPassword(forgotPassDto, PortalId), true);
            if (res.Succeeded)
                await Navigation.Close(this);
            
           
        }

        #endregion
    }
}
