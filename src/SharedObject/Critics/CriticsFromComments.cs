/*
 * Holds the three opinion summaries that CriticsFromCommentsFactory fills, excellent, just good
 * and bad; each stays null when no commentator gave that opinion.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[DataContract]
	public class CriticsFromComments
	{
		[DataMember]
		public OpinionsOnMovie ExcellentOpinionsOnMovie { get; set; }

		[DataMember]
		public OpinionsOnMovie JustGoodOpinionsOnMovie { get; set; }

		[DataMember]
		public OpinionsOnMovie BadOpinionsOnMovie { get; set; }

		/// <summary>
		/// True as soon as any one of the three summaries is set.
		/// </summary>
		public bool IsReady()
		{
			return ExcellentOpinionsOnMovie != null
				|| JustGoodOpinionsOnMovie != null
				|| BadOpinionsOnMovie != null;
		}
	}
}
