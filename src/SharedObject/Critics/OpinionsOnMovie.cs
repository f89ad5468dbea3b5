/*
 * Summary of one opinion level for a movie: its distinct sentences with their counts, plus the
 * percentage the factory computes. Items starts empty.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[Serializable]
	[DataContract]
	public class OpinionsOnMovie
	{
		public OpinionsOnMovie()
		{
			Items = new List<OpinionsOnMovieItem>();
		}

		[DataMember]
		public MovieOpinionEnum Type { get; set; }

		[DataMember]
		public double Poucentage { get; set; }

		[DataMember]
		public List<OpinionsOnMovieItem> Items { get; set; }
	}
}
