/*
 * Flattened view of one sold ticket. It holds sale and ticket ids, event, venue, season and team
 * details, the stand, section and seat position, the product type and the barcode.
 */
using System;
using Ticketing.Mobile.Common.Enums;

namespace Ticketing.Mobile.Common.Dto
{
    public class SoldTicketDto
    {
        public long SaleId { get; set; }
        public string EventName { get; set; }
        public string VenueName { get; set; }
        /// <summary>
        /// DateTimeOffset keeps the event time together with its UTC offset.
        /// </summary>
        public DateTimeOffset EventDateTime { get; set; }    
        public string FanCardId { get; set; }

        public int StandId { get; set; }
        public string StandName { get; set; }
        public string StandDescription { get; set; }

        public int SectionId { get; set; }
        public string SectionDescription { get; set; }

        public int SeatRow { get; set; }
        public int SeatNumber { get; set; }
        public long SoldTicketId { get; set; }
        public long SeasonId { get; set; }
        public long EventId { get; set; }
        public string HomeTeamCode { get; set; }
        public string GuestTeamCode { get; set; }
        public string HomeTeamName { get; set; }
        public string GuestTeamName { get; set; }
        /// <summary>
        /// Read from the integer values defined in ProductTypes. A number outside that list still
        /// loads, as an enum value that has no name.
        /// </summary>
        public ProductTypes ProductType { get; set; }
        public string SeasonName { get; set; }
        public int SaleInitiatorIdentityId { get; set; }
        public string BarcodeCode { get; set; }
    }
}
