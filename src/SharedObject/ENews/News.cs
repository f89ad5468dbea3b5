/*
 * Data contract for one news article with its link, title, content, images and the people, series
 * and movies it mentions. The parameterless constructor starts most lists empty. IsValidated
 * checks the fields an article needs, and GetImage and GetLink give the article's picture and
 * address through the Data overrides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;

namespace Common.SharedObject.ENews
{
	[DataContract]
	public class News : Data, IRssParserModel
	{
		/// <summary>
		/// Facebook is not initialised here and stays null.
		/// </summary>
		public News()
		{
			Images = new List<string>();
			Persons = new List<PersonBase>();
			Series = new List<FilmBase>();
			Movies = new List<FilmBase>();
			Instagrams = new List<string>();
			Twitters = new List<string>();
		}

		[DataMember]
		public NewsType Type { get; set; }

		[DataMember]
		public string Link { get; set; }

		[DataMember]
		public string Title { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public string Description { get; set; }

		[DataMember]
		public string Content { get; set; }

		[DataMember]
		public string DisqusLink { get; set; }

		[DataMember]
		public List<string> Images { get; set; }

		[DataMember]
		public List<PersonBase> Persons { get; set; }

		[DataMember]
		public List<FilmBase> Series { get; set; }

		[DataMember]
		public List<FilmBase> Movies { get; set; }

		[DataMember]
		public NewsProviderType Provider { get; set; }

		[DataMember]
		public List<string> Instagrams { get; set; }

		[DataMember]
		public List<string> Twitters { get; set; }

		[DataMember]
		public List<string> Facebook { get; set; }


		/// <summary>
		/// This constructor does not chain to the parameterless one, so Series, Movies, Instagrams,
		/// Twitters and Facebook stay null, and Images or Persons are null if null is passed.
		/// </summary>
		public News(string link,
			string title,
			string content,
			List<string> images,
			DateTime date,
			List<PersonBase> persons)
		{
			Link = link;
			Title = title;
			Images = images;
			Date = date;
			Content = content;
			Persons = persons;
		}

		/// <summary>
		/// Requires non-empty Link, Title and Content, as judged by Utility.IsNullOrEmpty, and at
		/// least one image.
		/// </summary>
		public bool IsValidated()
		{
			return !Utility.IsNullOrEmpty(Link)
				&& !Utility.IsNullOrEmpty(Title)
				&& !Utility.IsNullOrEmpty(Content)
				&& Images != null
				&& Images.Any();
		}

		public override string GetImage()
		{
			// A null or empty image list falls back to a fixed placeholder image address, so
			// callers never receive null for an article without pictures.
			if (Images == null || !Images.Any())
			{
				return "http://bot.service.example/Images/no-photo.png";
			}

			return Images.FirstOrDefault();
		}

		public override string GetLink()
		{
			return Link;
		}
	}
}
