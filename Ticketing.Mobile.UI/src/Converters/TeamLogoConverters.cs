/*
 * Opens a team's embedded logo stream: the lowercased name plus "_logo.png", so "Eagles" resolves
 * to Assets.eagles_logo.png.
 */
using System;
using System.IO;
using Ticketing.Mobile.UI.Extensions;
using Xamarin.Forms;
using static System.Net.Mime.MediaTypeNames;

namespace Ticketing.Mobile.UI.Converters
{
    public static class TeamLogoConverters
    {
        public static Stream ReturnTeamImageResourceName(string teamName) => EmbeddedHelper.GetResource(teamName.ToLower()+"_logo.png");
    }
}
