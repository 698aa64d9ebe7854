/*
 * A team portal with its code, name and two colour strings; the filled constructor sets all five
 * properties, while the empty one leaves them at 0 and null.
 */
namespace Ticketing.Mobile.Core.Models.TeamModels
{
    public class TeamModel
    {
        public TeamModel()
        {
        }

        public TeamModel(int portalId, string portalCode, string portalName, string primaryColor, string secondaryColor)
        {
            PortalId = portalId;
            PortalCode = portalCode;
            PortalName = portalName;
            PrimaryColor = primaryColor;
            SecondaryColor = secondaryColor;
        }

        public int PortalId { get; set; }
        public string PortalCode { get; set; }
        public string PortalName { get; set; }
        public string PrimaryColor { get; set; }
        public string SecondaryColor { get; set; }
    }
}
