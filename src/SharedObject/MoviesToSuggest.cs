using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A user's stored suggestion list. ToCompile asks for a new compile; LockCompile clears it
    /// when a compiled list is saved.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MoviesToSuggest : Data, IMoviesToSuggest
    {
        public MoviesToSuggest()
        {
            Items = new List<MoviesToSuggestItem>();
        }

        [DataMember]
        public string UserId { get; set; }

        [DataMember]
        public DateTime CreationDate { get; set; }

        [DataMember]
        public bool ToCompile { get; set; }

        [DataMember]
        public List<MoviesToSuggestItem> Items { get; set; }

        public bool ToCompute()
        {
            return ToCompile;
        }

        public void LockCompile()
        {
            ToCompile = false;
        }
    }
}
