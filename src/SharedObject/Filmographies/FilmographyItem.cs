/*
 * One filmography section of a given type, holding its entries; Children starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
	[Serializable]
	[DataContract]
	public class FilmographyItem
	{
		public FilmographyItem()
		{
			Children = new List<FilmographyItemChild>();
		}

		[DataMember]
		public FilmographyType Type { get; set; }

		[DataMember]
		public List<FilmographyItemChild> Children { get; set; }
	}
}
