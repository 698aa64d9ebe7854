/*
 * Drives the sign-in screen: on construction it fetches the team list, preselects the team whose
 * code matches the preassigned portal code, and lets the user pick another team through the shared
 * collection selection screen. Choosing a team writes it, with parsed colours, to preferences when
 * its portal differs from the stored one. Login runs after a rooted-device check and sends trimmed
 * credentials for the selected team's portal. On success it loads user info and opens the
 * dashboard; otherwise it clears the identity and shows an error dialog. Forgot-password
 * navigation passes the selected team's portal id on.
 */
namespace Ticketing.Mobile.Core.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using AiForms.Dialogs;

    using MvvmCross.Commands;

    using Ticketing.Mobile.Common.Dto;
    using Ticketing.Mobile.Core.Dialogs;
    using Ticketing.Mobile.Core.Helpers;
    using Ticketing.Mobile.Core.Models.TeamModels;
    using Ticketing.Mobile.Core.Network;
    using Ticketing.Mobile.Core.ViewModels.Common;
    using Services.Interface;
    using Ticketing.Mobile.Core.Settings;

    public class LoginViewModel : BaseViewModel
    {
        #region Fields

        IEnumerable<TeamDto> _teamsDetails;
        #endregion

        #region Properties
        IEnumerable<TeamModel> teamsList;

        public IEnumerable<TeamModel> TeamsList { get => teamsList; set { if (Equals(TeamsList, value)) return; teamsList = value; RaisePropertyChanged(nameof(TeamsList)); } }

        string email;

        public string Email { get => email; set { if (Equals(email, value)) return; email = value; RaisePropertyChanged(nameof(Email)); } }

        string password;

        public string Password { get => password; set { if (Equals(password, value)) return; password = value; RaisePropertyChanged(nameof(Password)); } }

        string selectedTeamName;

        public string SelectedTeamName { get => selectedTeamName; set { if (Equals(selectedTeamName, value)) return;selectedTeamName = value;  RaisePropertyChanged(nameof(SelectedTeamName)); } }

        MvxCommand goLogin;

        public MvxCommand GoLogin { get => goLogin; set { if (Equals(goLogin, value)) return; goLogin = value; RaisePropertyChanged(nameof(GoLogin)); } }

        MvxCommand goForgotPass;

        public MvxCommand GoForgotPass { get => goForgotPass; set { if (Equals(goForgotPass, value)) return; goForgotPass = value; RaisePropertyChanged(nameof(GoForgotPass)); } }

        MvxCommand goTeamSelection;

        public MvxCommand GoTeamSelection { get => goTeamSelection; set { if (Equals(goTeamSelection, value)) return; goTeamSelection = value; RaisePropertyChanged(nameof(GoTeamSelection)); } }

        /// <summary>
        /// Starts as an empty model, and the setter ignores null, so SelectedTeam is never null and
        /// its PortalId can be read without checks.
        /// </summary>
        TeamModel _selectedTeam = new TeamModel();

        public TeamModel SelectedTeam
        {
            get => _selectedTeam;
            set
            {
                if (Equals(_selectedTeam, value)) return;

                if (value != null)
                {
                    // A missing stored team gives null, which differs from any portal id, so the
                    // team is written; reselecting the stored portal skips the write and keeps its
                    // saved colours.
                    if (Preferences.GetSelectedTeam()?.PortalId != value.PortalId)
                    {
                        var teamDto = MappingService.Map<TeamDto>(value);

                        // If either hex colour fails to parse, both fall back to the pair below,
                        // so the stored colours always change together.
                        try
                        {
                            teamDto.PrimaryColor = TeamColorsHelper.ExtractColorFromHex(value.PrimaryColor);
                            teamDto.SecondaryColor = TeamColorsHelper.ExtractColorFromHex(value.SecondaryColor);
                        }
                        catch (Exception)
                        {
                            teamDto.PrimaryColor = "#fff";
                            teamDto.SecondaryColor = "#000";
                        }

                        Preferences.SetSelectedTeam(teamDto);
                    }

                    SelectedTeamName = value.PortalName;
                    _selectedTeam = value;
                    // Notices go out only after the field is updated, so bindings read the new
                    // team; two colour properties are also notified by name.
                    RaisePropertyChanged(nameof(SelectedTeam));
                    RaisePropertyChanged("SelectedTeamPrimaryColor");
                    RaisePropertyChanged("SelectedTeamSecondaryColor");

                }
            }
        }
        /// <summary>
        /// Portal code from app settings that LoadData uses to preselect a team.
        /// </summary>
        string LoadExistingTeamCode => AppSettings.PreAssignedTeam.PortalCode;

        int _selectedTeamIndex;

        public int SelectedTeamIndex
        {
            get => _selectedTeamIndex;
            set
            {
                if (_selectedTeamIndex == value) return;
                _selectedTeamIndex = value;
                RaisePropertyChanged(nameof(SelectedTeamIndex));
                // The index is applied to a fresh list built from TeamsList; an index outside it
                // throws after the field and its notice are already set.
                SelectedTeam = TeamsList.ToList()[value];
                // Saved only after the lookup succeeds, so a failing index leaves the stored
                // startup index unchanged.
                Preferences.SetUIStartupSelectedTeam(value);
            }
        }
        #endregion

        #region Constructors

        public LoginViewModel()
        {
           

            GoLogin = new MvxCommand(() => {
                if (SelectedTeam != null)
                {
                    LoginHandler();
                }
            });

            GoForgotPass = new MvxCommand(ForgotPassHandle);
            GoTeamSelection = new MvxCommand(HandleTeamSelection);
            LoadData();
        }
        #endregion

        #region Methods

        async void LoginHandler()
        {
            // Being async void, the command returns at the first await; exceptions surface on the
            // synchronization context rather than to the caller.
            if (await CheckIfRooted() == false)
            {
                ProcessLogin();
            }
        }

        async void LoadData()
        {
            // Without success or data, TeamsList stays null and no team is preselected.
            var result = await TryDataProcessing(x => x.GetTeamsDetails(), true);

            if (result != null && result.Succeeded && result.Result != null)
            {
                // Select is deferred, so TeamsList holds a query: each enumeration, such as First
                // below or ToList in SelectedTeamIndex, builds new TeamModel objects.
                TeamsList = result.Result.Select(x => new TeamModel(x.PortalId, x.PortalCode, x.PortalName, x.PrimaryColor, x.SecondaryColor)) ?? new List<TeamModel>();

                var existingTeamCode = LoadExistingTeamCode;
                // Example: if the preassigned code matches the second team, that team is selected
                // and saved; with no match SelectedTeam stays the empty model.
                if (TeamsList.Any(x => x.PortalCode == existingTeamCode))
                {
                    SelectedTeam = TeamsList.First(x => x.PortalCode == existingTeamCode);
                }
            }
        }

        #endregion

        #region Other Handlers
        async void ProcessLogin()
        {
            // A null email or password is sent as an empty string; only the email is trimmed.
            var result = await TryDataProcessing(x => x.Login(new IdentityDto{ Email = Email?.Trim() ?? "", Password = Password ?? "" }, SelectedTeam.PortalId), true);
            if (result?.Succeeded == true)
            {
                // The user-info result is not checked; the dashboard opens either way.
                await TryDataProcessing(x => x.GetUserInfo(SelectedTeam.PortalId), true);

                await Navigation.Navigate<DashboardViewModel>();
            }
            else
            {
                // Runs for any failure, including a null result, before the error dialog is shown.
                Identity.Clear();
                await DialogService.ShowAsync<FailedDialogView>(new { Title = "Authentication error", Message = "Login or password invalid", ButtonText = "Ok" });
            }

        }

        async void ForgotPassHandle()
        {

            await Navigation.Navigate<ForgotPasswordViewModel, int>(SelectedTeam.PortalId);

        }

        async void HandleTeamSelection()
        {
            var req = new CommonCollectionSelectionViewModelParam
            {
                Source = TeamsList?.Select(x => new CommonCollectionItemModel<TeamModel>
                {
                    Title = x.PortalName,
                    Value = x,
                    Id = x.PortalId.ToString()
                }).ToArray(),
                ItemTypeTitle = "Teams"
            };
            // The current team is preselected by comparing portal ids as strings, the same form
            // used for Id above.
            req.SelectedItem = req.Source?.FirstOrDefault(x => x.Id == SelectedTeam.PortalId.ToString());

            var result = await Navigation.Navigate<CommonCollectionSelectionViewModel, CommonCollectionSelectionViewModelParam, CommonCollectionItemModel>(req);

            if (result != null)
            {
                // The returned item is cast back to its TeamModel wrapper and matched by portal
                // id; a null result, or no match, leaves the team unchanged.
                SelectedTeam = TeamsList.FirstOrDefault(x => x.PortalId == ((CommonCollectionItemModel<TeamModel>)result).Value.PortalId);
            }


        }

        #endregion
    }
}
