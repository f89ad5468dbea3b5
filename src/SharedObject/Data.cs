using System;
using System.Runtime.Serialization;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject
{
    /// <summary>
    /// Base of every stored model: the Id is a string kept as an ObjectId in _id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Data : ISearchedResult
    {
        [DataMember]
        [BsonId, BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }

        public virtual string GetName()
        {
            return string.Empty;
        }

        public virtual string GetLink()
        {
            return string.Empty;
        }

        public virtual string GetImage()
        {
            return string.Empty;
        }
    }
}
