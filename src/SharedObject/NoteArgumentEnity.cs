using System;
using System.Globalization;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// A note filter: the note and how movies compare with it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NoteArgumentEnity
    {
        [DataMember]
        public double Note { get; set; }

        [DataMember]
        public NoteOperatorEnum Operator { get; set; }

        public override string ToString()
        {
            return $"note_{Operator}_{Note.ToString(CultureInfo.InvariantCulture)}";
        }
    }
}
