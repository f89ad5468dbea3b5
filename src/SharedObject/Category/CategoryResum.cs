/*
 * Adds a serialized element count to the base category and prints the name and count together.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.ExternalNotes;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Category
{
    [Serializable]
    [DataContract]
    public class CategoryResum : CategoryBase, IEquatable<CategoryBase>
    { 
        /// <summary>
        /// Because EmitDefaultValue is true, a zero count is still written out.
        /// </summary>
        [DataMember(EmitDefaultValue = true)]
        public long ElementsNumber { get; set; }


        public override string ToString()
        {
            // E.g. name "Drame" with 12 elements gives "Drame - 12".
            return string.Format("{0} - {1}", Name, ElementsNumber);
        }


    }
}
