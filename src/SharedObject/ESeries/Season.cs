/*
 * Data contract for one season of a series: its name, note and voter count, production year and
 * date, episodes, position, link and related media, crew and dvd or vod lists. The constructor
 * starts every list empty. ToString reads Episodes.Count, so it depends on Episodes staying
 * non-null after construction or deserialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.ESeries
{
	[Serializable]
	[DataContract]
	public class Season
	{
		public Season()
		{
			Episodes = new List<Episode>();
			Videos = new List<Video>();
			Photos = new List<Photo>();
			Actors = new List<Actor>();
			Directors = new List<Director>();
			Producers = new List<Producer>();
			Dvds = new List<Dvd>();
			Vods = new List<Vod>();
		}

		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public double Note { get; set; }

		[DataMember]
		public long Notants { get; set; }

		[DataMember]
		public int ProductionYear { get; set; }

		[DataMember]
		public DateTime ProductionDate { get; set; }

		[DataMember]
		public List<Episode> Episodes { get; set; }

		[DataMember]
		public int Position { get; set; }

		[DataMember]
		public string Link { get; set; }

		[DataMember]
		public List<Video> Videos { get; set; }

		[DataMember]
		public List<Photo> Photos { get; set; }

		[DataMember]
		public List<Actor> Actors { get; set; }

		[DataMember]
		public List<Director> Directors { get; set; }

		[DataMember]
		public List<Producer> Producers { get; set; }

		[DataMember]
		public List<Dvd> Dvds { get; set; }

		[DataMember]
		public List<Vod> Vods { get; set; }

		public override string ToString()
		{
			// Example: a season named "Season 2" with 10 episodes prints "Season 2 - 10 episodes".
			return $"{Name} - {Episodes.Count} episodes";
		}
	}
}
