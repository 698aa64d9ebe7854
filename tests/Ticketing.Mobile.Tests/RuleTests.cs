/*
 * Exercises the app's rule and error paths from end to end. Each test builds a TestApp, drives the
 * app through Start, Tap, Type and Do, and asserts on the rendered screen text, the resolved
 * identity or the server's data. Page changes are checked by the heading line that starts with "==
 * ". Two tests use reflection on private fields of NetworkService and ApiServer, to wrap the
 * unauthorized resolver and to count issued access tokens. The culture test uses a bare
 * CultureService and resets the English locale at the end, because Res follows whatever culture
 * was set last.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Ticketing.Mobile.Core.Network;
using Ticketing.Mobile.Core.Resources;
using Ticketing.Mobile.Core.Services;
using Ticketing.Mobile.Core.Services.Interface;
using Ticketing.Mobile.Core.Settings;
using TicketingApi;
using Xunit;

namespace Ticketing.Mobile.Tests
{
    /// <summary>
    /// The rules, branches and error paths that the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void Start_OnARootedDevice_ShowsSecurityErrorAndSplashStays()
        {
            using var app = new TestApp();
            // A rooted device stops start-up on the splash page, and Exit leaves that page
            // showing.
            Assert.Contains("label: Security Error", app.Start(rooted: true).Screen);
            Assert.StartsWith("== SplashScreenPage\n", app.Tap("button: Exit"));
        }

        [Fact]
        public void SignIn_WrongPasswordOrEmptyFields_ShowInvalidDialogAndClearIdentity()
        {
            using var app = new TestApp();
            app.Start();
            // Runs once with a wrong password and once with both fields empty; the empty round
            // skips typing entirely.
            foreach (var (email, password) in new[] { ("anna@norrera.example", "wrong"), ("", "") })
            {
                // A stale identity is set before each round, so the Null check below shows that
                // the failed sign-in cleared it rather than that none was there.
                app.Resolve<IIdentityService>().SetIdentity(new Core.Data.Models.Identity { Email = "stale@norrera.example" });
                // Start builds a new Phone on the same StoragePath, so each round begins again
                // from the first screen.
                app.Start();
                app.Tap("button: Login");
                if (email.Length > 0)
                {
                    app.Type("Email address", email);
                    app.Type("Password", password);
                }
                Assert.Contains("label: Login or password invalid", app.Tap("button: Login"));
                Assert.Null(app.Identity);
                Assert.StartsWith("== LoginPage\n", app.Tap("button: Ok"));
            }
        }

        [Fact]
        public void ForgotPassword_UnknownEmail_KeepsThePageOpen()
        {
            using var app = new TestApp();
            app.Start().Tap("button: Login");
            app.Tap("Forgot password?");
            app.Type("Email address", "nobody@norrera.example");
            // The heading still reading ForgotPasswordPage means no navigation happened for an
            // email the server data does not hold.
            Assert.StartsWith("== ForgotPasswordPage", app.Tap("button: Reset my password"));
        }

        [Fact]
        public void ChangePassword_DifferingPasswordsOrWrongOldPassword_ChangeNothing()
        {
            using var app = new TestApp();
            app.Start().FillChangePassword("anna-pass", "new-pass", "other-pass");
            Assert.Contains("label: Passwords not match", app.Tap("button: Create password"));
            app.Tap("button: Ok");
            // The second attempt has matching new passwords but a wrong old one, so the page stays
            // open and the customer's stored password is unchanged.
            app.Type("Enter old password", "wrong-pass");
            app.Type("Confirm new password", "new-pass");
            Assert.StartsWith("== ChangePasswordPage\n", app.Tap("button: Create password"));
            Assert.Equal("anna-pass", app.Anna.Password);
        }

        [Fact]
        public void Profile_RefusedUpdate_ShowsFailedDialog()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            var identity = app.Identity;
            // The selected portal becomes 2, while the signed-in customer belongs to portal 1; the
            // Update below is expected to fail with this identity.
            identity.SelectedTeamPortalId = 2;
            app.Resolve<IIdentityService>().SetIdentity(identity);
            app.Tap("tab: Settings");
            app.Tap("Profile information");
            app.Tap("(icon f303)");
            var screen = app.Tap("button: Update");
            Assert.Contains("label: Failed", screen);
            Assert.Contains("button: Ok", screen);
        }

        [Fact]
        public void Session_ConcurrentUnauthorizedCalls_ShareOneRefresh()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            // Every issued access token is expired, so each of the three calls below first gets a
            // 401.
            app.ExpireTokens();
            // The resolver is let in once all three 401s are back, so that all of them come while the refresh runs.
            var network = app.Resolve<INetworkService>();
            // The original resolver is read before it is replaced, so the wrapper can hand on to
            // it.
            var resolve = (Func<string, Task<bool>>)typeof(NetworkService).GetField("_onUnAuthorizedResolver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(network);
            var unauthorized = 0;
            var allBack = new TaskCompletionSource<bool>();
            network.SetOnUnAuthorizedResolver(async url =>
            {
                // The third 401 releases all the waiting resolvers at once; the first two block on
                // allBack until then.
                if (Interlocked.Increment(ref unauthorized) == 3)
                    allBack.SetResult(true);
                await allBack.Task;
                return await resolve(url);
            });
            var data = app.Resolve<IDataService>();
            var calls = app.Phone.OnMain(() => Task.WhenAll(data.GetActiveTickets(), data.GetActiveTickets(), data.GetActiveTickets()));
            Assert.All(calls.GetAwaiter().GetResult(), result => Assert.True(result.Succeeded));
            var issued = (ICollection)typeof(ApiServer).GetField("_accessTokens", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(app.Server);
            // Sign-in issued one token and the shared refresh one more, which makes 2; a separate
            // refresh for each 401 would push the count higher.
            Assert.Equal(2, issued.Count);
        }

        [Fact]
        public void Session_ImpossibleRefresh_ShowsAuthenticationErrorThenLogsOut()
        {
            using var app = new TestApp();
            app.Start().SignIn();
            // An unknown token and an unknown refresh token make both the call and the refresh
            // fail.
            app.Resolve<IIdentityService>().SetIdentity(new Core.Data.Models.Identity { Token = "unknown", RefreshToken = "unknown" });
            Assert.Contains("label: Authentication error", app.Do($"pull {app.Number("pull to refresh")}"));
            Assert.StartsWith("== LandingPage", app.Tap("button: Logout"));
            Assert.Null(app.Identity);
        }

        [Fact]
        public void Barcode_TicketWithoutBarcode_OpensNothing()
        {
            using var app = new TestApp();
            var screen = app.Start().SignIn();
            // Gets the length from "Derby" to its first "tap: Barcode", so that start index plus
            // length is where "tap" begins.
            var derbyBarcode = screen.Substring(screen.IndexOf("Derby")).Split("tap: Barcode")[0].Length;
            // Three characters before "tap" is the single digit in a line such as "[7] tap:
            // Barcode", which gives 7; a two-digit number would not parse this way.
            var number = int.Parse(screen.Substring(screen.IndexOf("Derby") + derbyBarcode - 3, 1));
            Assert.DoesNotContain("popup", app.Do($"tap {number}"));
            // Brightness staying at 0.5 shows that nothing was opened for the null barcode.
            Assert.Equal(0.5f, app.Phone.Brightness.Level);
        }

        [Fact]
        public void TeamColour_ThatIsNoHexColour_FallsBackToWhiteAndBlack()
        {
            using var app = new TestApp(changeData: data => data.Teams[0].PrimaryColor = "blue-ish");
            app.Start().Tap("button: Login");
            var team = app.Resolve<IPreferencesService>().GetSelectedTeam();
            // Both colours fall back together, even though only the primary colour was made
            // invalid.
            Assert.Equal(("#fff", "#000"), (team.PrimaryColor, team.SecondaryColor));
        }

        [Fact]
        public void SetupCulture_FallsBackFromUnsupportedAndInvalidCultures()
        {
            var culture = new CultureService();
            try
            {
                Assert.Equal("ru", culture.SetupCulture("ru"));
                Assert.Equal("Вход", Res.Login_Title);
                // "de" is unsupported and falls back to en-gb, which switches Res back to English.
                Assert.Equal("en-gb", culture.SetupCulture("de"));
                Assert.Equal("Login", Res.Login_Title);
                culture.SetupCulture("el");
                // An invalid name keeps the culture set just before it, here "el".
                Assert.Equal("el", culture.SetupCulture("not a culture!"));
            }
            finally
            {
                // Resets the culture so that later tests see English text.
                culture.SetupCulture(AppSettings.EnglishLocale);
            }
        }
    }
}
