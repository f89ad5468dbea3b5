/*
 * Serializable schedule tree for projections: a day holds rooms, a room holds formats and a format
 * holds seances. Each constructor starts its lists empty. Every member is serialized even when it
 * holds a default value. Rooms extend Data and report their name through GetName. Seances carry a
 * time string, optional seat counts, an image, a link and an optional record date.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;
using MoreLinq;

namespace Common.SharedObject.Cinemas
{
    [Serializable]
    [DataContract]
    public class ProjectingDay
    {

        public ProjectingDay()
        {
            // An empty list lets callers add rooms without a null check. Deserialized data may
            // still bring a null list.
            this.Rooms = new List<ProjectingRoom>();
        }

        [DataMember(EmitDefaultValue =true)]
        public DateTime Date { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public List<ProjectingRoom> Rooms { get; set; }

    }

    [Serializable]
    [DataContract]
    public class ProjectingRoom : Data
    {
        public ProjectingRoom()
        {
            this.Formats = new List<ProjectingFormat>();
            this.Tags = new List<string>();
        }

        [DataMember(EmitDefaultValue = true)]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public List<string> Tags { get; set; }


        [DataMember(EmitDefaultValue = true)]
        public string Address { get; set; }


        /// <summary>
        /// Both coordinates are kept as raw strings and are not parsed here.
        /// </summary>
        [DataMember(EmitDefaultValue = true)]
        public string Lat { get; set; }


        [DataMember(EmitDefaultValue = true)]
        public string Long { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public List<ProjectingFormat> Formats { get; set; }

        public override string GetName()
        {
            return Name;
        }

        public override string ToString()
        {
            // Prints the name, the format count and the address, followed by a trailing space.
            // Throws if Formats is null.
            return $"{this.Name} - Formats count - {this.Formats.Count} - {this.Address} ";
        }
    }

    [Serializable]
    [DataContract]
    public class ProjectingFormat
    {
        public ProjectingFormat()
        {
            this.Seances = new List<Seance>();
        }

        [DataMember(EmitDefaultValue = true)]
        public string Name { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public List<Seance> Seances { get; set; }

    }

    [Serializable]
    [DataContract]
    public class Seance
    {
        /// <summary>
        /// Free text, not parsed or validated here.
        /// </summary>
        [DataMember(EmitDefaultValue = true)]
        public string Time { get; set; }

        #region logistic bo
        /// <summary>
        /// Nullable counts keep an unknown number distinct from zero.
        /// </summary>
        [DataMember(EmitDefaultValue = true)]
        public int? GlobalSeatNumber { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public int? StandardSeatNumber { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public int? DuoSeatNumber { get; set; }
     
        [DataMember(EmitDefaultValue = true)]
        public int? TotalPlaceNumber { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public string ImageUrl { get; set; }
        #endregion

        [DataMember]
        public string Link { get; set; }


        /// <summary>
        /// Null when no record date is set.
        /// </summary>
        [DataMember(EmitDefaultValue = true)]
        public DateTime? DateRecorded { get; set; }
    }
}
