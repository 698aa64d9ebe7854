/*
 * Three strings describing one language entry; the class holds no logic.
 */
namespace Ticketing.Mobile.Core.Data.Models
{
    public class LanguageItem
    {
        public string LanName { get; set; }
        public string LanCode { get; set; }
        public string LocalImage { get; set; }
    }
}
