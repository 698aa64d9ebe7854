/*
 * Loyalty points summary with the current balance and the points already used.
 */
namespace Ticketing.Mobile.Common.Dto
{
    public class LoayltyDetailsDto
    {
        public int Balance { get; set; }
        public int UsedPoints { get; set; }
    }
}
