/*
 * One filmography entry: a label type, a text value, a year, the related film and a note.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Filmographies
{
	[Serializable]
	[DataContract]
	public class FilmographyItemChild
	{
		[DataMember]
		public FilmographyChildLabelType LabelType { get; set; }

		[DataMember]
		public string Value { get; set; }

		[DataMember]
		public int Year { get; set; }

		[DataMember]
		public FilmBase Film { get; set; }

		[DataMember]
		public double Note { get; set; }
	}
}
