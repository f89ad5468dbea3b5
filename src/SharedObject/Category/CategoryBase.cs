using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Category
{
    /// <summary>
    /// A movie category; two categories are equal when their names are.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CategoryBase : Data
    {
        [DataMember]
        public string Name { get; set; }

        public bool Equals(CategoryBase other)
        {
            return other != null && Name == other.Name;
        }
    }
}
