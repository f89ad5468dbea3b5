/*
 * One category of a contribution site: a Guid Id, a name, the movies under it and extra names. The
 * lists have no initializer, so they stay null until set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [Serializable]
    [DataContract]
    public class ContributionMoviesCategory
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public List<ContributionMoviesItem> Movies { get; set; }

        [DataMember]
        public List<string> ExtraNames { get; set; }
    }
}
