/*
 * Per-user entry of propagated items, split into movie, series and emission lists that each start
 * empty. Each item pairs a URL with a state.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations.Contacts
{
    [Serializable][DataContract]
    public class UserPropagatedItems
    {
        public UserPropagatedItems()
        {
            this.MoviesShared = new List<UserPropagatedItem>();
            this.SeriesShared = new List<UserPropagatedItem>();
            this.EmissionsShared = new List<UserPropagatedItem>();
        }

        [DataMember]
        public string UserId { get; set; }

        /// <summary>
        /// UserContactsSystem reads and writes only this list, using Url as the key.
        /// </summary>
        [DataMember]
        public List<UserPropagatedItem> MoviesShared { get; set; }

        [DataMember]
        public List<UserPropagatedItem> SeriesShared { get; set; }

        [DataMember]
        public List<UserPropagatedItem> EmissionsShared { get; set; }


    }

    [DataContract]
    public class UserPropagatedItem
    {
        /// <summary>
        /// Serves as the duplicate key: AddPropagedMovie adds an item only when no existing item
        /// has the same Url.
        /// </summary>
        [DataMember]
        public string Url { get; set; }

        [DataMember]
        public UserPropagatedItemState State { get; set; }
    }
   
}
