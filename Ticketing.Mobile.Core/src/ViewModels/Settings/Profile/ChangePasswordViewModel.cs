/*
 * Lets the user change their password. Three bound text fields feed one command, which checks that
 * the new and confirmed values agree, sends the change through the base class's TryDataProcessing
 * wrapper, and on success rebuilds the identity and closes the screen. Each setter raises its
 * notification only when the value changes under ordinal comparison. Request failures, with their
 * dialogs and busy state, are handled inside the wrapper, so this class only acts on Succeeded.
 */
using System;
using MvvmHelpers.Commands;
using System.Threading.Tasks;
using MvvmHelpers.Interfaces;
using AiForms.Dialogs;
using Ticketing.Mobile.Core.Dialogs;
using Ticketing.Mobile.Common.Dto;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Data.Models;

namespace Ticketing.Mobile.Core.ViewModels.Settings.Profile
{
    public class ChangePasswordViewModel : BaseViewModel
	{
		/// <summary>
		/// These hold the text exactly as bound from the view; nothing here trims or validates
		/// length before it is sent.
		/// </summary>
		private string _oldPassword;
		private string _newPassword;
		private string _confirmedPassword;
		
		public string OldPassword
		{
			get => _oldPassword;
			set
			{
				if (string.Equals(_oldPassword, value, StringComparison.Ordinal) )
					return;
					
				_oldPassword = value;
				RaisePropertyChanged(() => OldPassword);
			}
		}

		public string NewPassword
		{
			get => _newPassword;
			set
			{
				if (string.Equals(_newPassword, value, StringComparison.Ordinal))
					return;

				_newPassword = value;
				RaisePropertyChanged(() => NewPassword);
			}
		}

		public string ConfirmedPassword
		{
			get => _confirmedPassword;
			set
			{
				if (string.Equals(_confirmedPassword, value, StringComparison.Ordinal))
					return;

				_confirmedPassword = value;
				RaisePropertyChanged(() => ConfirmedPassword);
			}
		}
		
		private IAsyncCommand _updatePassword;

		public IAsyncCommand UpdatePassword
		{
			get => _updatePassword;
			set
			{
				if (Equals(_updatePassword, value))
					return;

				_updatePassword = value;
				RaisePropertyChanged(() => UpdatePassword);
			}
		}
		public ChangePasswordViewModel()
		{
			// The command is built once here, unlike the base class's GoLogout, which builds a new
			// command on every read.
			UpdatePassword = new AsyncCommand(ChangePasswordHandle);
		}


		private async Task ChangePasswordHandle()
		{
			// An ordinal comparison; two null fields count as a match and fall through to the
			// request.
			if(NewPassword != ConfirmedPassword)
			{
				// A mismatch returns before any request, so the busy flag and loading overlay are
				// never touched on this path.
				await DialogService.ShowAsync<FailedDialogView>(new
				{
					Title = "Attention",
					Description = "Passwords not match",
					OkButtonText = "Ok"
				});
				return;
			}
			// Only the two password fields and the user id go into the request; ConfirmedPassword
			// is used for the local check alone.
			var newPass = new ChangeUserPasswordDto()
			{
				NewPassword = NewPassword,
				OldPassword = OldPassword,
				UserId = Identity.Identity.Id
			};
			// The UserId and portal id come from the current identity, which must be loaded.
			var res = await TryDataProcessing<bool>(x => x.ChangePassword(newPass, Identity.Identity.SelectedTeamPortalId), showLoading: true);
			// The Func overload never returns null, since it substitutes an empty result, so no
			// null check is needed; exceptions and unexpected inner results arrive here as not
			// succeeded.
			if (res.Succeeded)
			{
				await DialogService.ShowAsync<SuccessDialogView>(new
				{
					Title = "Success",
					Description = "Password was changed successfully",
					OkButtonText = "Ok"
				});
				// The refreshed identity copies every field of the old identity, the session included.
				var newIdentity = new Identity()
				{
					Id = Identity.Identity.Id,
					Token = Identity.Identity.Token,
					RefreshToken = Identity.Identity.RefreshToken,
					SelectedTeamPortalId = Identity.Identity.SelectedTeamPortalId,
					Email = Identity.Identity.Email,
					FirstName = Identity.Identity.FirstName,
					LastName = Identity.Identity.LastName,
					Phone = Identity.Identity.Phone,
					FanCardId = Identity.Identity.FanCardId,
					CountryId = Identity.Identity.CountryId,
					BuildingName = Identity.Identity.BuildingName,
					BuildingNumber = Identity.Identity.BuildingNumber,
					Company = Identity.Identity.Company,
					CompanyEmail = Identity.Identity.CompanyEmail,
					CompanyName = Identity.Identity.CompanyName,
					CompanyPhone = Identity.Identity.CompanyPhone,
					CompanyRegVatNo = Identity.Identity.CompanyRegVatNo,
					District = Identity.Identity.District,
					IsMarketingAccepted = Identity.Identity.IsMarketingAccepted,
					IsThirdPartyAccepted = Identity.Identity.IsThirdPartyAccepted,
					Mobile = Identity.Identity.Mobile,
					Municipality = Identity.Identity.Municipality,
					PostalCode = Identity.Identity.PostalCode,
					Street = Identity.Identity.Street
				};
				// The copy is passed to the identity service before the screen closes, so the next
				// screen reads the updated identity.
				Identity.UpdateIdentity(newIdentity);
				// The screen closes only on success; on failure it stays open with the inputs
				// kept.
				await Navigation.Close(this);
			}
		}
    }
}
