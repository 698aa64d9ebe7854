/*
 * One sold ticket's printed details and its barcode value.
 */
using System;
using Ticketing.Mobile.Common.Enums;

namespace Ticketing.Mobile.Core.Models.Tickets
{
    public class TicketModel
    {
        public string EventName { get; set; }
        public string VenueName { get; set; }
        /// <summary>
        /// The ticket card binds this one value twice, showing dd/MM/yyyy in the date row and HH:mm
        /// in the time row.
        /// </summary>
        public DateTimeOffset EventDateTime { get; set; }
        public string StandName { get; set; }
        public string SectionDescription { get; set; }
        public int SeatRow { get; set; }
        public int SeatNumber { get; set; }
        public ProductTypes ProductType { get; set; }
        public string BarcodeCode { get; set; }
    }
}
