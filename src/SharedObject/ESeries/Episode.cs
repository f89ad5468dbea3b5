/*
 * Serializable episode, identified by its link and its name, both strings.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.ESeries
{
	[Serializable]
	[DataContract]
	public class Episode
	{
		[DataMember]
		public string Link { get; set; }

		[DataMember]
		public string Name { get; set; }
	}
}
