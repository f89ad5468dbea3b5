/*
 * Base for entity caches kept as a HashSet of linkable items, where an item's link identifies it.
 * Update uses the _isBusy flag to turn away overlapping refreshes and returns the subclass's
 * LocalUpdate message. UpdateItem swaps a new item in for an existing one with the same link, or
 * adds it.
 */
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.Cinemas;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace Common.Repository
{
    public abstract class EntitiesCache<T> : HashSet<T> where T : ILinkable
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        protected string Message;
        bool _isBusy;

        protected abstract string LocalUpdate();

        public string Update()
        {
            if (_isBusy)
                return "_isBusy";
            // _isBusy stays set until LocalUpdate ends, so a second Update meanwhile returns.
            _isBusy = true;
            Logger.Info("Updating cache...");
            try
            {
                return LocalUpdate();
            }
            finally
            {
                _isBusy = false;
            }
        }

        protected void UpdateItem(T iLinkable)
        {
            // A linear scan is used because the set's own hashing is not tied to the link.
            var item = this.FirstOrDefault(a => a.GetLink() == iLinkable.GetLink());
            if (item is null)
            {

                Add(iLinkable);
                return;
            }

            Remove(item);
            Add(iLinkable);
        }
    }
}
