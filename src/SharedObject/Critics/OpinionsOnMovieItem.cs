/*
 * One distinct sentence and how often critics used it, compared ignoring case.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[Serializable]
	[DataContract]
	public class OpinionsOnMovieItem
	{
		[DataMember]
		public int NumberOfPerson { get; set; }

		[DataMember]
		public string Sentence { get; set; }
	}
}
