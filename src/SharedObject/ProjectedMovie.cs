using System;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// Link of a movie listed under a projection group.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ProjectedMovie : Data
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public MovieProjectedType Type { get; set; }
    }
}
