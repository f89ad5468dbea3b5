/*
 * One commentator's critic of one movie: the movie link, the opinion level, its sentences, date
 * and note. The constructor starts Sentences empty, which the factory iterates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[Serializable]
	[DataContract]
	public class EntityCritics
	{
		public EntityCritics()
		{
			Sentences = new List<string>();
		}

		[DataMember]
		public string MovieLink { get; set; }

		[DataMember]
		public MovieOpinionEnum Opinion { get; set; }

		[DataMember]
		public List<string> Sentences { get; set; }

		[DataMember]
		public DateTime Date { get; set; }

		[DataMember]
		public double Note { get; set; }
	}
}
