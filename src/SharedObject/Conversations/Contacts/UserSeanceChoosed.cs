/*
 * A seance picked for a booking: the room, the format and the time text, plus two notification
 * flags that the methods below set to true.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Contacts
{
    [Serializable][DataContract]
   public class UserSeanceChoosed
    {
        [DataMember]
        public string Room { get; set; }

        [DataMember]
        public string Format { get; set; }

        [DataMember]
        public string Seance { get; set; }

        public string GetSeance()
        {
            // E.g. room "Salle 2", format "VF" and seance "20:30" give "Salle 2 au format VF à
            // 20:30".
            return string.Format("{0} au format {1} à {2}", Room, Format, Seance);
        }

        [DataMember]
        public bool IsNotified { get; set; }

        [DataMember]
        public bool IsNotifiedAfterBooked { get; set; }

        public void SetNotifiedState()
        {
            this.IsNotified = true;
        }

        public void SetNotifiedAfterBooked()
        {
            this.IsNotifiedAfterBooked = true;
        }

    }
}
