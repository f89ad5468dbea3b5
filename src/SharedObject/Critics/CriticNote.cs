/*
 * One note value with its voter count and a percentage; SpectatorCritics weights each Note by
 * VotersCount.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[Serializable]
	[DataContract]
	public class CriticNote
	{
		[DataMember]
		public int Note { get; set; }

		[DataMember]
		public int VotersCount { get; set; }

		[DataMember]
		public double VotersCountPourcent { get; set; }
	}
}
