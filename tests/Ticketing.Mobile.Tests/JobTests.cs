/*
 * Runs the app end to end through a TestApp harness, with one xUnit fact for each user job. Each
 * test creates and disposes its own TestApp, starts it, and then drives it with taps, typing,
 * pulls and back presses. It then checks the rendered screen text, whose first line names the page
 * after "== ", along with the saved preferences and identity and the server-side customer record
 * that app.Anna exposes. Two tests change process-wide state: the pre-assigned team's loyalty flag
 * and the culture. Each restores the default in a finally block so that tests running after it
 * start from the defaults.
 */
using System.Linq;
using Ticketing.Mobile.Core.Services;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Settings;
using Ticketing.Mobile.Core.ViewModels;
using Ticketing.Mobile.UI.Extensions;
using Xamarin.Forms;
using Xunit;

namespace Ticketing.Mobile.Tests
{
    /// <summary>
    /// One test a job of JOBS.md, run from the device stand-in as a user runs it.
    /// </summary>
    public class JobTests
    {
        [Fact]
        public void Start_ShowsLanding_ThenDashboardOnceASessionIsSaved()
        {
            using var app = new TestApp();
            Assert.StartsWith("== LandingPage", app.Start().Screen);
            app.SignIn();
            // Starting the same app again must skip the landing page, because the session saved by
            // SignIn is kept between starts of one TestApp.
            Assert.StartsWith("== DashboardPage", app.Start().Screen);
        }

        [Fact]
        public void Landing_LoginButtonOpensLoginPage()
        {
            using var app = new TestApp();
            Assert.StartsWith("== LoginPage", app.Start().Tap("button: Login"));
            // The pre-assigned team's logo is looked up as an embedded resource named after its
            // portal code plus ".svg", so that resource must exist.
            Assert.NotNull(EmbeddedHelper.GetResource(AppSettings.PreAssignedTeam.PortalCode + ".svg"));
        }

        [Fact]
        public void TeamsOnLogin_PreAssignedTeamIsSelectedAndItsColoursSaved()
        {
            using var app = new TestApp();
            Assert.Contains("tap: Team | Norrera FC", app.Start().Tap("button: Login"));
            Assert.Equal("#0B5394", app.Resolve<IPreferencesService>().GetSelectedTeam().PrimaryColor);
            // The same colour is checked twice: as the hex string saved in preferences and as the
            // Color the login view model exposes for binding.
            Assert.Equal(Color.FromHex("#0B5394"), ((LoginViewModel)app.Phone.CurrentPage.BindingContext).SelectedTeamPrimaryColor);
        }

        [Fact]
        public void ChooseTeam_PickerTicksCurrentTeamAndReturnsTheChosenOne()
        {
            using var app = new TestApp();
            app.Start().Tap("button: Login");
            var picker = app.Tap("Team |");
            Assert.Contains("row: Norrera FC | (ic_tick.svg)", picker);
            // This matches only the "(ic_tick" prefix, so any tick icon on the other team's row
            // fails the test.
            Assert.DoesNotContain("Talvatia United | (ic_tick", picker);
            Assert.Contains("tap: Team | Talvatia United", app.Tap("row: Talvatia United"));
            var team = app.Resolve<IPreferencesService>().GetSelectedTeam();
            // The tuple compares all three saved fields of the newly chosen team in one assertion.
            Assert.Equal(("talvatia", "#B22222", "#FFD700"), (team.PortalCode, team.PrimaryColor, team.SecondaryColor));
        }

        [Fact]
        public void SignIn_SavesTokenAndCustomerIdThenShowsDashboard()
        {
            using var app = new TestApp();
            Assert.StartsWith("== DashboardPage", app.Start().SignIn());
            Assert.NotNull(app.Identity.Token);
            // 101 is the customer id of the test customer. The loyalty test also uses it when
            // calling the data service directly.
            Assert.Equal(101, app.Identity.Id);
        }

        [Fact]
        public void ForgotPassword_KnownEmailIsSentAndPageCloses()
        {
            using var app = new TestApp();
            app.Start().Tap("button: Login");
            app.Tap("Forgot password?");
            app.Type("Email address", "anna@norrera.example");
            // A known email returns the user to the login page. An unknown one would leave the
            // user on the forgot-password page.
            Assert.StartsWith("== LoginPage", app.Tap("button: Reset my password"));
        }

        [Fact]
        public void MyTickets_ListsTicketsWithFutureOnesLast_AndPullReloads()
        {
            using var app = new TestApp();
            var screen = app.Start().SignIn();
            foreach (var field in new[] { "Date | 06/03/2027", "Time | 19:30", "Place | North Arena", "Stand | East", "Section | E4", "Row | 12", "Seat | 7" })
                Assert.Contains(field, screen);
            // Passing the screen as the failure message prints the whole rendered list when the
            // order check fails.
            Assert.True(screen.IndexOf("Season pass") < screen.IndexOf("Derby") && screen.IndexOf("Derby") < screen.IndexOf("Final"), screen);
            app.Anna.Tickets.Add(TestApp.Ticket("Cup", Common.Enums.ProductTypes.SimpleTicket, "NOR-3"));
            // The ticket is added only to the server's record for the customer, so it can appear
            // only if the pull triggers a new fetch. Number gives the on-screen index of the
            // matching element, which the pull and tap commands of Do take.
            Assert.Contains("Cup", app.Do($"pull {app.Number("pull to refresh")}"));
        }

        [Fact]
        public void Barcode_PopupShowsCode128AtFullBrightness_RotatesAndRestoresOnClose()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            var popup = app.Do($"tap {app.Number("tap: Barcode")}");
            Assert.Contains("barcode CODE_128: NOR-2 (1000x500 modules), rotation 0", popup);
            // Brightness goes to full while the barcode popup is open. The 0.5 checked after each
            // close is the level it must return to.
            Assert.Equal(1f, app.Phone.Brightness.Level);
            Assert.Contains("rotation 90", app.Tap("Rotate"));
            Assert.DoesNotContain("popup", app.Tap("Tap to close"));
            Assert.Equal(0.5f, app.Phone.Brightness.Level);
            app.Do($"tap {app.Number("tap: Barcode")}");
            // The back button must close the popup and restore brightness just as tapping does.
            Assert.DoesNotContain("popup", app.Do("back"));
            Assert.Equal(0.5f, app.Phone.Brightness.Level);
        }

        [Fact]
        public void Loyalty_TeamWithLoyaltyShowsBalanceAndUsedPoints()
        {
            // This is a static setting shared by every test in the process, so the finally block
            // must switch it off again.
            AppSettings.PreAssignedTeam.EnableLoyalty = true;
            try
            {
                using var app = new TestApp();
                var screen = app.Start().SignIn();
                Assert.Contains("[1] tab: Loyalty (selected)", screen);
                // Each figure is rendered as a value label followed by its caption label, in this
                // exact order.
                Assert.Contains("label: 320\nlabel: Active points\nlabel: 80\nlabel: Used points", screen);
                app.Anna.Loyalty = null;
                // With no loyalty record, the server sends an empty list, so the data service must
                // report failure. The call runs through Phone.OnMain and blocks on its result.
                Assert.False(app.Phone.OnMain(() => app.Resolve<IDataService>().GetLoyaltyDetails(101)).GetAwaiter().GetResult().Succeeded);
            }
            finally
            {
                AppSettings.PreAssignedTeam.EnableLoyalty = false;
            }
        }

        [Fact]
        public void Tabs_TappingATabShowsItAndTitlesThePage()
        {
            using var app = new TestApp();
            // The first tab is selected at start, and its name becomes the first label of the
            // dashboard.
            Assert.StartsWith("== DashboardPage\nlabel: My tickets", app.Start().SignIn());
            var settings = app.Tap("tab: Settings");
            Assert.StartsWith("== DashboardPage\nlabel: Settings", settings);
            Assert.Contains("Change password", settings);
        }

        [Fact]
        public void Language_ChoosingGreekRebuildsDashboardInGreek()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            app.Tap("tab: Settings");
            app.Tap("Language");
            try
            {
                var screen = app.Tap("Ελληνικά");
                Assert.StartsWith("== DashboardPage\nlabel: Τα εισιτήριά μου", screen);
                Assert.Contains("tab: Ρυθμίσεις", screen);
            }
            finally
            {
                // The culture is reset to English on the main thread even if an assertion fails,
                // so later tests still render English text.
                app.Phone.OnMain(() => new CultureService().SetupCulture(AppSettings.EnglishLocale));
            }
        }

        [Fact]
        public void Profile_ReadOnlyUntilEdit_UpdateIsSentAndPageCloses()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            app.Tap("tab: Settings");
            Assert.Contains("entry (Building Name):  (read-only)", app.Tap("Profile information"));
            // Entries stay read-only until this edit icon is tapped.
            app.Tap("(icon f303)");
            app.Type("Building Name", "Lighthouse");
            Assert.StartsWith("== DashboardPage", app.Tap("button: Update"));
            // The server's customer record must hold the typed value, which proves that the update
            // request was sent and applied.
            Assert.Equal("Lighthouse", app.Anna.BuildingName);
        }

        [Fact]
        public void ChangePassword_RightOldPasswordChangesItKeepsSessionAndCloses()
        {
            using var app = new TestApp();
            app.Start().FillChangePassword("anna-pass", "new-pass", "new-pass");
            var identity = app.Identity;
            // Changing a field of the saved identity before submitting lets the test check that
            // changing the password keeps the rest of the stored identity, rather than replacing
            // it.
            identity.BuildingName = "Harbour House";
            app.Resolve<IIdentityService>().SetIdentity(identity);
            Assert.Contains("label: Success", app.Tap("button: Create password"));
            Assert.StartsWith("== DashboardPage", app.Tap("button: Ok"));
            Assert.Equal("new-pass", app.Anna.Password);
            Assert.NotNull(app.Identity.Token);
            Assert.Equal("Harbour House", app.Identity.BuildingName);
        }

        [Fact]
        public void Logout_ClearsIdentityAndLandingIsTheNewRoot()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            app.Tap("tab: Settings");
            Assert.StartsWith("== LandingPage", app.Tap("Logout"));
            Assert.Null(app.Identity);
            // A stack depth of 1 means the landing page replaced the navigation stack instead of
            // being pushed on top of the dashboard.
            Assert.Equal(1, ((NavigationPage)Application.Current.MainPage).StackDepth);
            Assert.StartsWith("== LandingPage", app.Start().Screen);
        }

        [Fact]
        public void Session_ExpiredTokenIsRefreshedOnceAndTheCallRetried()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            var expired = app.Identity.Token;
            app.ExpireTokens();
            Assert.Contains("Season pass", app.Do($"pull {app.Number("pull to refresh")}"));
            // The pull must still succeed after the tokens expire, and the token must differ
            // afterwards. Together these show that the session was refreshed and the ticket call
            // was made again.
            Assert.NotEqual(expired, app.Identity.Token);
        }
    }
}
