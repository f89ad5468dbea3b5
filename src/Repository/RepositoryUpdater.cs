/*
 * Refreshes the shared cinema cache and returns its status message.
 */
namespace Common.Repository
{
    public static class RepositoryUpdater
    {
        public static string Update()
        {
            return CinemaEntitiesCache.Instance.Update();
        }
    }
}
