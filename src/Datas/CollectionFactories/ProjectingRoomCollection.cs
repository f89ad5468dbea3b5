/*
 * Stores projecting rooms and treats Name as their key. Adding skips a room whose Name is already
 * stored, updating replaces the document with the same Name, and reads return one page, a set of
 * names or a single name.
 */
namespace Common.Datas.CollectionFactories
{
    using System.Collections.Generic;
    using MongoDB.Driver;
    using System.Linq;
    using Common.SharedObject.Cinemas;

    public class ProjectingRoomCollection : CollectionFactory<ProjectingRoom>
    {
        public ProjectingRoomCollection(MongoDatabaseBase db, string collectionName) : base(db, collectionName) { }

        public void AddProjectionRoom(ProjectingRoom room)
        {
            // Every room is loaded so that the name check runs in memory.
            List<ProjectingRoom> proj = GetCollectionQuery().ToList();
            bool all = proj.All(a => a.Name != room.Name);
            if (all)
            {
                Add(room);
            }
        }

        public void UpdateProjectionRoom(ProjectingRoom room)
        {
            // No upsert is requested, so a room with an unknown Name is not written.
            var filter = Builders<ProjectingRoom>.Filter.Eq(s => s.Name , room.Name );
            Db.GetCollection<ProjectingRoom>(CollectionName).ReplaceOneAsync(filter, room).Wait();
        }

        public List<ProjectingRoom> GetRooms(int start, int offset)
        {
            var coll = GetCollectionQuery();
            // -1 returns all rooms; no sort is applied, so page contents follow the order the
            // server returns.
            return offset == -1 ? coll.ToList() : coll.Skip(start).Take(offset).ToList();
        }

        public List<ProjectingRoom> GetRooms(List<string> names)
        {
            return GetCollectionQuery().Where(a => names.Contains(a.Name)).ToList();
        }

        public ProjectingRoom GetRoom(string name)
        {
            // Throws if more than one room has this name.
            return GetCollectionQuery().SingleOrDefault(a => a.Name == name);
        }
    }
}
