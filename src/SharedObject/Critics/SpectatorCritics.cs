using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[Serializable]
	[DataContract]
	public class SpectatorCritics
	{
		/// <summary>
		/// Notes starts empty, and CriticsFromComments stays null until set.
		/// </summary>
		public SpectatorCritics()
		{
			Notes = new List<CriticNote>();
		}

		[DataMember]
		public List<CriticNote> Notes { get; set; }

		[DataMember]
		public CriticsFromComments CriticsFromComments { get; set; }
	}
}
