/*
 * Tracks one movie reminder for a user: the movie, the time to watch it, a status and who set it.
 * Each status setter except SetActivatorSource stamps UpdateDate before changing Status, and each
 * Is* check compares Status with a single enum value. GetDateToWatch renders the watch time in
 * French.
 */
using System;
using System.Globalization;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class UserMovieToRemindModel
    {
        [DataMember]
        public MovieLiked Movie { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public DateTime UpdateDate { get; set; }

        [DataMember]
        public UserMovieToRemindStatus Status { get; set; }

        [DataMember]
        public UserMovieToRemindSetterType Type { get; set; }

        /// <summary>
        /// Records who set the reminder without touching UpdateDate.
        /// </summary>
        public void SetActivatorSource(UserMovieToRemindSetterType type)
        {
            Type = type;
        }

        /// <summary>
        /// UpdateDate comes from Utility.GetDateTime, given the local current time and the Romance
        /// Standard Time zone id.
        /// </summary>
        private void Updatedate()
        {
            UpdateDate = Utility.GetDateTime(DateTime.Now, "Romance Standard Time");
        }

        /// <summary>
        /// True in both the ReadyToActivate and Activated states; UserConversations uses this to
        /// pick the reminder still being set up.
        /// </summary>
        public bool ToRemind()
        {
            return IsReadyToActivated() || IsActivated();
        }

        public bool IsReadyToActivated()
        {
            return Status == UserMovieToRemindStatus.ReadyToActivate;
        }

        public bool IsActivated()
        {
            return Status == UserMovieToRemindStatus.Activated;
        }

        public void SetActivated()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Activated;
        }

        public bool IsReadyToRemind()
        {
            return Status == UserMovieToRemindStatus.ReadyToRemind;
        }

        public void SetReadyToRemind()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.ReadyToRemind;
        }

        public bool IsSuggested()
        {
            return Status == UserMovieToRemindStatus.Suggested;
        }

        public void SetSuggested()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Suggested;
        }

        public bool IsWatching()
        {
            return Status == UserMovieToRemindStatus.Wacthing;
        }

        public void SetWatching()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Wacthing;
        }

        public void SetWatched()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Wacthed;
        }

        public void SetClosed()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.Closed;
        }

        public void SetReadyToActivate()
        {
            Updatedate();
            Status = UserMovieToRemindStatus.ReadyToActivate;
        }

        public string GetDateToWatch()
        {
            // Compares calendar days against the machine's local current date. Any other day, past
            // or future, gets the long form with weekday, day, month and time; today gets the
            // short form starting with aujourd'hui.
            if (Date.Date != DateTime.Now.Date)
            {
                return Date.ToString("dddd dd MMMM à HH:mm",CultureInfo.CreateSpecificCulture("fr-FR"));
            }

            return "aujourd'hui à " + Date.ToString("HH:mm", CultureInfo.CreateSpecificCulture("fr-FR"));
        }
    }
}
