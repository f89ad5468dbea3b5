/*
 * Holds two string lists of contacts, one of subscribers and one of subscriptions, each with add,
 * remove and membership checks. Before adding, each add method recreates a null list and skips a
 * contact already present. As long as only these methods change the lists, each list holds a
 * contact at most once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations.Subscribtions
{
    [DataContract]
    public class FavoritesMoviesSubscribtion
    {
        public FavoritesMoviesSubscribtion()
        {
            Subscribers = new List<string>();
            Subscriptions = new List<string>();
        }

        [DataMember]
        public List<string> Subscribers { get; set; }

        [DataMember]
        public List<string> Subscriptions { get; set; }

        public void AddSubscriber(string contact)
        {
            if (Subscribers == null)
                Subscribers = new List<string>();

            if (Subscribers.All(a => a != contact))
            {
                Subscribers.Add(contact);
            }
        }

        public void RemoveSubscriber(string contact)
        {
            // Removes the first matching entry; a null list is left null.
            Subscribers?.Remove(contact);
        }

        public void AddSubscriptions(string contact)
        {
            if (Subscriptions == null)
                Subscriptions = new List<string>();

            if (Subscriptions.All(a => a != contact))
                Subscriptions.Add(contact);
        }

        public void RemoveSubscriptions(string contact)
        {
            Subscriptions?.Remove(contact);
        }

        /// <summary>
        /// Besides answering, this replaces a null Subscribers list with an empty one, so the check
        /// has a side effect.
        /// </summary>
        public bool AreadySubscribe(string contact)
        {
            if (Subscribers != null)
                return Subscribers.Any(a => a == contact);

            Subscribers = new List<string>();
            return false;
        }

        public bool AreadySubscription(string contact)
        {
            if (Subscriptions != null)
                return Subscriptions.Any(a => a == contact);

            // Same side effect, on Subscriptions.
            Subscriptions = new List<string>();
            return false;
        }
    }
}
