/*
 * Declares a data-contract base class with a name and a BSON id, and a subclass that adds a first
 * name.
 */
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using System;
using System.Runtime.Serialization;

namespace Common
{
    [DataContract]
    public class TestClassSerialisation
    {
        [DataMember]
        public string Name { get; set; }

        [BsonId, DataMember]
        public ObjectId Id { get; set; }
    }

    [DataContract]
    public class TestClassConret: TestClassSerialisation,IComparable
    {
        [DataMember]
        public string FirstName { get; set; }

        public int CompareTo(object obj)
        {
            // Any comparison call throws NotSupportedException, so sorting two or more of these
            // throws.
            throw new NotSupportedException();
        }
    }
}
