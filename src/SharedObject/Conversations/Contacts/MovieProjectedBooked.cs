using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.Conversations.Contacts
{
    /// <summary>
    /// One booked showing: movie Url, viewing Time, chosen seance and the contacts invited.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MovieProjectedBooked
    {

        public MovieProjectedBooked()
        {
            Contacts = new List<string>();
        }
        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public DateTime Time { get; set; }

        [DataMember]
        public UserPropagatedItemState Sate { get; set; }

        [DataMember]
        public UserSeanceChoosed Seance { get; set; }

        [DataMember]
        public List<string> Contacts { get; set; }

        /// <summary>
        /// Gives "" for an unset time, "aujourd'hui " when the date is today in Paris, else a French
        /// long date such as "samedi 14 juin".
        /// </summary>
        public string GetDateToWatch()
        {
            if (Time == DateTime.MinValue)
                return string.Empty;
            if (Time.Date == Utility.ParisDateTime(DateTime.Now).Date)
                return "aujourd'hui ";
            return Time.ToString("dddd dd MMMM",
                CultureInfo.CreateSpecificCulture("fr-FR"));
        }

        /// <summary>
        /// True only for a set time on or before today's Paris date, with a seance not yet notified
        /// whose hour is greater than the current Paris hour minus two.
        /// </summary>
        public bool IsReadyToNotify()
        {
            if (Time <= DateTime.MinValue || Time.Date > Utility.ParisDateTime(DateTime.Now).Date)
                return false;
            if (Seance == null)  // Don't have seance
                return false;
            if (Seance.IsNotified)  // Don't have already notify
                return false;

            // Seance is expected like "20:30"; int.Parse throws when the part before ':' is not a
            // number.
            var hourparts = this.Seance.Seance.Split(":".ToArray());
            if (!hourparts.Any())
                return false;
            // Compares with the Paris hour: at 21h a 20h seance passes (20 > 19) but a 19h one
            // does not.
            return int.Parse(hourparts[0]) > Utility.ParisDateTime(DateTime.Now).Hour - 2; 
        }
       


        public bool BookedDateIsPast() // booked date is past
        {
            if (Time <= DateTime.MinValue)
                return false;
            
            // Compares with today's Paris date, so a booking counts as past from the day after it.
            return Time.Date < Utility.ParisDateTime(DateTime.Now).Date;
        }

        /// <summary>
        /// True once the booking date is past and the after-booking notice has not yet been sent.
        /// </summary>
        public bool ReadyToNotifyAfterBooked()
        {
            if (Seance == null)  // Don't have seance
                return false;
            if (!this.BookedDateIsPast()) // booked date is past
                return false;

            return Seance != null && !this.Seance.IsNotifiedAfterBooked;
        }

        public bool HasProbablySeances()
        {
            if (this.Time == DateTime.MinValue)
                return false;
            // TimeSpan.Days truncates, so a time 6 days 23 hours ahead still gives 6; past times
            // give negatives and also pass.
            return (Time - DateTime.Now).Days < 7;
        }

    }
}
