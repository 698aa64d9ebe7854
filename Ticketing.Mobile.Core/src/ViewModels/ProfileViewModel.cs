/*
 * Copies the signed-in customer's profile fields into an editable model, lets the user toggle edit
 * mode, and sends the edited fields back to the server. On save, the model's fields plus the
 * customer's Id and country go into an update DTO. A successful update is followed by a fresh
 * user-info request, and the page closes only if that request also succeeds; a failed update shows
 * a failure dialog instead. The same file defines generic base view models that take a navigation
 * parameter through Prepare or return a result through a TaskCompletionSource.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using AiForms.Dialogs;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using MvvmHelpers;
using MvvmHelpers.Commands;
using MvvmHelpers.Interfaces;
using Newtonsoft.Json;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Core.Dialogs;
using Ticketing.Mobile.Core.Models.User;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Storage;
using Ticketing.Mobile.Core.ViewModels.Settings;
using Ticketing.Mobile.Core.ViewModels.Settings.Profile;

namespace Ticketing.Mobile.Core.ViewModels
{
    
    public class ProfileViewModel : BaseViewModel
    {
        public ProfileViewModel():base(Resources.Res.Profile_Title)
        {
            // Each execution flips IsEditMode, so running the command twice returns the page to
            // view mode.
            GoEditMode = new Command(()=>
            {
                IsEditMode = !IsEditMode;
            });
            UpdateProfile = new  AsyncCommand(UpdateProfileHandle);
            // LoadData contains no await, so UserProfileModel is fully filled before the
            // constructor returns.
            LoadData();    
        }

        private bool isEditMode;
        public bool IsEditMode
        {
            get => isEditMode;
            set
            {
                if (isEditMode == value)
                    return;

                isEditMode = value;
                RaisePropertyChanged(()=>IsEditMode);
            }
        }
        
        public ICommand GoEditMode
        {
            get => goEditMode;
            set
            {
                if (Equals(goEditMode, value))
                    return;

                goEditMode = value;
                RaisePropertyChanged(() => GoEditMode);
            }
        }

        public IAsyncCommand UpdateProfile
        {
            get => updateProfile;
            set
            {
                if (Equals(updateProfile, value))
                    return;

                updateProfile = value;
                RaisePropertyChanged(()=>UpdateProfile);
            }
        }

        UserProfileModel userProfileModel;
        
        public UserProfileModel UserProfileModel{
            get => userProfileModel;
            set
            {
                if (Equals(userProfileModel, value))
                    return;

                userProfileModel = value;
                RaisePropertyChanged(()=>UserProfileModel);
            }
        }

        async void LoadData()
        {
            try
            {
                // The model is assigned before its fields are filled, so the UserProfileModel
                // change notification fires while the new model is still empty.
                UserProfileModel = new UserProfileModel();
                UserProfileModel.BuildingName = Identity.Identity.BuildingName;
                UserProfileModel.BuildingNumber = Identity.Identity.BuildingNumber;
                UserProfileModel.Company = Identity.Identity.Company;
                UserProfileModel.CompanyEmail = Identity.Identity.CompanyEmail;
                UserProfileModel.CompanyName = Identity.Identity.CompanyName;
                UserProfileModel.CompanyPhone =Identity.Identity.CompanyPhone;
                UserProfileModel.CompanyRegVatNo = Identity.Identity.CompanyRegVatNo;
                UserProfileModel.District = Identity.Identity.District;
                UserProfileModel.IsMarketingAccepted = Identity.Identity.IsMarketingAccepted;
                UserProfileModel.IsThirdPartyAccepted =Identity.Identity.IsThirdPartyAccepted;
                UserProfileModel.Mobile = Identity.Identity.Mobile;
                UserProfileModel.Municipality = Identity.Identity.Municipality;
                UserProfileModel.Phone =  Identity.Identity.Phone;
                UserProfileModel.PostalCode = Identity.Identity.PostalCode;
                UserProfileModel.Street = Identity.Identity.Street;
                
            }
            catch (Exception e)
            {
                
            }
        }
        
        async Task UpdateProfileHandle()
        {
            // CountryId and CustomerId come from the stored identity rather than the editable
            // model, so the user cannot change them on this page.
            var toUpdate = new CustomerUpdateDto

            {
                BuildingName = UserProfileModel.BuildingName,
                BuildingNumber = UserProfileModel.BuildingNumber,
                Company = UserProfileModel.Company,
                CompanyEmail = UserProfileModel.CompanyEmail,
                CompanyName = UserProfileModel.CompanyName,
                CompanyPhone = UserProfileModel.CompanyPhone,
                CompanyRegVatNo = UserProfileModel.CompanyRegVatNo,
                CountryId = Identity.Identity.CountryId,
                CustomerId = Identity.Identity.Id,
                District = UserProfileModel.District,
                IsMarketingAccepted = UserProfileModel.IsMarketingAccepted,
                IsThirdPartyAccepted = UserProfileModel.IsThirdPartyAccepted,
                Mobile = UserProfileModel.Mobile,
                Municipality = UserProfileModel.Municipality,
                Phone = UserProfileModel.Phone,
                PostalCode = UserProfileModel.PostalCode,
                Street = UserProfileModel.Street
            };
            
            
            // The update is sent for the identity's selected team portal, and the result is
            // checked before anything else runs.
            var res = await this.TryDataProcessing((x) => x.UpdateProfile(toUpdate,Identity.Identity.SelectedTeamPortalId)
                , true
                , null,
                true
            );

            if (res.Succeeded)
            {
                // After a successful update, the user info is fetched again for the same team; the
                // page closes only if that fetch succeeds, and a failed fetch leaves the page open
                // with no dialog.
                var details = await this.TryDataProcessing((x) => x.GetUserInfo(Identity.Identity.SelectedTeamPortalId)
                    , true
                    , null,
                    true
                );
                if(details.Succeeded)
                    await Navigation.Close(this);
            }
            else
            {
                // Shown only when the update request itself fails; the anonymous object supplies
                // the dialog's title, message and button text.
                await DialogService.ShowAsync<FailedDialogView>(new
                {
                    Title = "Failed",
                    Message = "There was an error while trying to update profile info",
                    Button1 = "Ok",
                });

            }
        }

        ICommand goEditMode;
        IAsyncCommand updateProfile;
    }
    
    
    /// <summary>
    /// Subclasses must implement Prepare to receive the parameter passed when navigating to them.
    /// </summary>
    public abstract class BaseViewModel<TParameter> : BaseViewModel, IMvxViewModel<TParameter>
    {
        public abstract void Prepare(TParameter parameter);
    }

    public abstract class BaseViewModel<TParameter, TResult> :
        BaseViewModelResult<TResult>,
        IMvxViewModel<TParameter, TResult>
    {
        public abstract void Prepare(TParameter parameter);
    }

    /// <summary>
    /// Adds a completion source through which a result-returning view model reports back to the
    /// code that navigated to it.
    /// </summary>
    public abstract class BaseViewModelResult<TResult> : BaseViewModel, IMvxViewModelResult<TResult>
    {
        TaskCompletionSource<object> closeCompletionSource;
        public TaskCompletionSource<object> CloseCompletionSource
        {
            get => closeCompletionSource;
            set
            {
                if (Equals(closeCompletionSource, value)) return;
                closeCompletionSource = value;
                RaisePropertyChanged(() => CloseCompletionSource);
            }
        }

        public override void ViewDestroy(bool viewFinishing = true)
        {
            // On a finishing destroy, a completion source whose task is still pending is
            // cancelled, so callers awaiting the result do not wait forever; tasks that have
            // already completed are left alone, and TrySetCanceled does not throw if the task
            // completes in the meantime.
            if (viewFinishing && CloseCompletionSource?.Task.IsCompleted == false &&
                !CloseCompletionSource.Task.IsFaulted)
                CloseCompletionSource?.TrySetCanceled();

            base.ViewDestroy(viewFinishing);
        }
    }
    
}
