/*
 * Full profile of a person as stored and exchanged: identity, crafts, birth details, awards,
 * biography, a note with its count, filmography sections, best movies and many media collections.
 * MongoDB deserialization ignores stored fields that have no matching property here. The
 * constructor starts every collection empty, so code adding to them needs no null checks unless a
 * deserializer replaces them. Photos, videos, dvds and vods are HashSets, so adding an item equal
 * to one already present, under those types' own equality, leaves the set unchanged.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Filmographies;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Persons
{
	[Serializable]
	[BsonIgnoreExtraElements]
	[DataContract]
	public class Person : CommonEntity
	{
		public Person()
		{
			Crafts = new List<string>();
			Awards = new List<AwardForPerson>();
			Filmography = new List<FilmographyItem>();
			BestMovies = new List<FilmBase>();
			MoviePhotos = new HashSet<Photo>();
			SeriesPhotos = new HashSet<Photo>();
			InterviewVideos = new HashSet<Video>();
			ReportsVideos = new HashSet<Video>();
			SeriesVideos = new HashSet<Video>();
			EmissionVideos = new HashSet<Video>();
			MoviesVideos = new HashSet<Video>();
			Dvds = new HashSet<Dvd>();
			Vods = new HashSet<Vod>();
		}

		[DataMember]
		public string FullName { get; set; }

		[DataMember]
		public string Photo { get; set; }

		[DataMember]
		public List<string> Crafts { get; set; }

		[DataMember]
		public string Nationality { get; set; }

		[DataMember]
		public DateTime Birth { get; set; }

		[DataMember]
		public string BirthChaine { get; set; }

		[DataMember]
		public string BirthLocation { get; set; }

		[DataMember]
		public List<AwardForPerson> Awards { get; set; }

		[DataMember]
		public string Biography { get; set; }

		[DataMember]
		public double Note { get; set; }

		[DataMember]
		public int NoteNumber { get; set; }

		[DataMember]
		public List<FilmographyItem> Filmography { get; set; }

		[DataMember]
		public List<FilmBase> BestMovies { get; set; }

		[DataMember]
		public HashSet<Photo> MoviePhotos { get; set; }

		[DataMember]
		public HashSet<Photo> SeriesPhotos { get; set; }

		[DataMember]
		public HashSet<Video> InterviewVideos { get; set; }

		[DataMember]
		public HashSet<Video> EmissionVideos { get; set; }

		[DataMember]
		public HashSet<Video> MoviesVideos { get; set; }

		[DataMember]
		public HashSet<Video> ReportsVideos { get; set; }

		[DataMember]
		public HashSet<Video> SeriesVideos { get; set; }

		[DataMember]
		public HashSet<Dvd> Dvds { get; set; }

		[DataMember]
		public HashSet<Vod> Vods { get; set; }

		/// <summary>
		/// Returns the photo when Utility.IsNullOrEmpty rejects it as empty, and an empty string
		/// otherwise, never null, so callers can use the result directly without a null check.
		/// </summary>
		public override string GetImage()
		{
			if (!Utility.IsNullOrEmpty(Photo))
			{
				return Photo;
			}

			return string.Empty;
		}
	}
}
