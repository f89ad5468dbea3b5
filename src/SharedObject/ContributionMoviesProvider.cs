using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A site that groups movies into its own categories.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ContributionMoviesProvider : Data
    {
        public ContributionMoviesProvider()
        {
            Categories = new HashSet<ContributionMoviesCategory>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public HashSet<ContributionMoviesCategory> Categories { get; set; }
    }
}
