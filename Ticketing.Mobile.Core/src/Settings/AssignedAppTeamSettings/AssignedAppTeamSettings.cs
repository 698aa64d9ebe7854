/*
 * Describes which portal a build serves and which tabs it shows, and provides one preset per
 * portal. Each TeamSettings property creates its AssignedAppTeamModel on first read, caches it in
 * a static field and returns that same object afterwards. Because of this, a property changed on a
 * preset is seen by every later reader. Flags not set in an initializer stay false: Talvatia turns
 * on loyalty and tickets, the other presets turn on tickets only, and none enables news or
 * notifications.
 */
namespace Ticketing.Mobile.Core.Settings.AssignedAppTeamSettings
{
    public class AssignedAppTeamModel
    {
        // Added for the purpose of sending notifications to the PortalCode channel
        public string NotificationTag { get => $"{PortalCode}-hub"; }

        /// <summary>
        /// Also feeds NotificationTag, which appends "-hub", so "norrera" gives "norrera-hub".
        /// </summary>
        public string PortalCode { get; set; }

        // Tab togglers
        public bool EnableNews { get; set; }

        /// <summary>
        /// Each tab flag defaults to false unless a preset's initializer sets it.
        /// </summary>
        public bool EnableLoyalty { get; set; }

        public bool EnableTickets { get; set; }

        public bool EnableNotifications { get; set; }
    }

    public static class TeamSettings
    {
        /// <summary>
        /// Copied into PortalCode and, through it, into the notification tag.
        /// </summary>
        private const string _talvatiaPortalCode = "talvatia";
        private const string _norreraPortalCode = "norrera";
        private const string _ralvanorPortalCode = "ralvanor";
        private const string _zenvevikPortalCode = "zenvevik";
        private const string _teltevelPortalCode = "teltevel";

        private static AssignedAppTeamModel _talvatia = null;
        public static AssignedAppTeamModel Talvatia
        {
            get
            {
                // Null means the preset has not been built yet; the first read builds the model
                // and later reads reuse it.
                if (_talvatia == null)
                {
                    _talvatia = new AssignedAppTeamModel
                    {
                        PortalCode = _talvatiaPortalCode,
                        EnableLoyalty = true,
                        EnableTickets = true
                    };
                }

                return _talvatia;
            }
        }

        private static AssignedAppTeamModel _norrera = null;
        public static AssignedAppTeamModel Norrera
        {
            get
            {
                if (_norrera == null)
                {
                    // This is the preset that AppSettings.PreAssignedTeam returns.
                    _norrera = new AssignedAppTeamModel
                    {
                        PortalCode = _norreraPortalCode,
                        EnableTickets = true,
                    };
                }

                return _norrera;
            }
        }

        private static AssignedAppTeamModel _ralvanor = null;
        public static AssignedAppTeamModel Ralvanor
        {
            get
            {
                if (_ralvanor == null)
                {
                    _ralvanor = new AssignedAppTeamModel
                    {
                        PortalCode = _ralvanorPortalCode,
                        EnableTickets = true
                    };
                }

                return _ralvanor;
            }
        }

        private static AssignedAppTeamModel _zenvevik = null;
        public static AssignedAppTeamModel Zenvevik
        {
            get
            {
                if (_zenvevik == null)
                {
                    _zenvevik = new AssignedAppTeamModel
                    {
                        PortalCode = _zenvevikPortalCode,
                        EnableTickets = true
                    };
                }

                return _zenvevik;
            }
        }

        private static AssignedAppTeamModel _teltevel = null;
        public static AssignedAppTeamModel Teltevel
        {
            get
            {
                if (_teltevel == null)
                {
                    _teltevel = new AssignedAppTeamModel
                    {
                        PortalCode = _teltevelPortalCode,
                        EnableTickets = true
                    };
                }

                return _teltevel;
            }
        }
    }
}
