/*
 * A Film with creators, status, format, seasons and channels, all lists starting empty. It orders
 * by Name with ordinal comparison, and MongoDB deserialization skips stored fields that have no
 * matching property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.ESeries
{
	[Serializable]
	[DataContract]
	[BsonIgnoreExtraElements]
	public class Series : Film, IComparable
	{
		public Series()
		{
			Creators = new List<Creator>();
			Seasons = new List<Season>();
			Channels = new List<Channel>();
			Photos = new List<Photo>();
		}

		[DataMember]
		public List<Creator> Creators { get; set; }

		[DataMember]
		public FilmStatus Status { get; set; }

		[DataMember]
		public string Format { get; set; }

		[DataMember]
		public List<Season> Seasons { get; set; }

		[DataMember]
		public List<Channel> Channels { get; set; }

		public int CompareTo(object obj)
		{
			// A null argument sorts before this series.
			if (obj == null)
			{
				return 1;
			}

			var otherSeries = obj as Series;
			if (otherSeries == null)
			{
				// Comparing against any object that is not a Series throws instead of returning an
				// order.
				throw new Exception($"Exception occur when object try cast to {GetType()}.");
			}

			// Ordinal comparison is case-sensitive, so "Zebra" sorts before "apple".
			return string.Compare(Name, otherSeries.Name, StringComparison.Ordinal);
		}
	}
}
