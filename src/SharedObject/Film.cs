/*
 * A stored movie or series record that takes its Id from Data and its Link from CommonEntity, and
 * adds a name, pictures, a spectator note, the people lists, categories, tags, external notes and
 * local critics. The constructor gives each list member an empty list, so callers can add to it at
 * once, as the example's object initializers do with Actors, Categories and Tags. GetName,
 * GetCategories and GetTags are the reads that searches and suggestions can use without touching
 * the lists directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Category;
using Common.SharedObject.Critics;
using Common.SharedObject.ExternalNotes;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject
{
    /// <summary>
    /// What movies and series share: names, pictures, notes, people, categories and tags.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Film : CommonEntity
    {
        public Film()
        {
            Photos = new List<Photo>();
            Actors = new List<Actor>();
            Directors = new List<Director>();
            Producers = new List<Producer>();
            Writers = new List<Writer>();
            Categories = new List<CategoryBase>();
            Tags = new List<string>();
            ExtraNames = new List<string>();
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public List<Photo> Photos { get; set; }

        [DataMember]
        public double SpectatorNote { get; set; }

        [DataMember]
        public List<Actor> Actors { get; set; }

        [DataMember]
        public List<Director> Directors { get; set; }

        [DataMember]
        public List<Producer> Producers { get; set; }

        [DataMember]
        public List<Writer> Writers { get; set; }

        [DataMember]
        public List<CategoryBase> Categories { get; set; }

        [DataMember]
        public List<string> Tags { get; set; }

        [DataMember]
        public List<string> ExtraNames { get; set; }

        /// <summary>
        /// ExternalNotes and LocalCritics are not set by the constructor, so they stay null until
        /// assigned.
        /// </summary>
        [DataMember]
        public List<ExternalNote> ExternalNotes { get; set; }

        [DataMember]
        public SpectatorCritics LocalCritics { get; set; }

        public override string GetName()
        {
            return Name;
        }

        /// <summary>
        /// Names in list order, with duplicates kept; a category whose Name is null yields a null
        /// entry.
        /// </summary>
        public List<string> GetCategories()
        {
            return Categories.Select(a => a.Name).ToList();
        }

        /// <summary>
        /// Returns the stored list itself, or a new empty list when Tags was set to null; that new
        /// list is not stored back, so adding to it does not change the film.
        /// </summary>
        public List<string> GetTags()
        {
            return Tags ?? new List<string>();
        }
    }
}
