/*
 * Serializable wrapper around the booked-movie list. The constructor starts the list empty, yet
 * UserContactsSystem still checks both levels for null.
 */
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace Common.SharedObject.Conversations.Contacts
{
    [DataContract]
    public class UserBookedItems
    {
        public UserBookedItems()
        {
            Movies = new List<MovieProjectedBooked>();
        }
        [DataMember]
        public List<MovieProjectedBooked> Movies { get; set; }
    }
}
