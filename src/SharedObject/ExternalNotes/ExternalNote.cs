using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.ExternalNotes
{
	/// <summary>
	/// A note given on another site, as that site writes it, with its voter count (0 when
	/// unknown).
	/// </summary>
	[Serializable]
	[DataContract]
	public class ExternalNote
	{
		[DataMember]
		public string Site { get; set; }

		[DataMember]
		public string Note { get; set; }

		[DataMember]
		public int VoterCount { get; set; }
	}
}
