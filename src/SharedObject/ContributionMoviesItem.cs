/*
 * A movie as a contribution category lists it: name and year, both kept as strings.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class ContributionMoviesItem
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Year { get; set; }
    }
}
