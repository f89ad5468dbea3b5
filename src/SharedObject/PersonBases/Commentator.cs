/*
 * A person carrying critics of movies; CriticsFromCommentsFactory reads Critics and expects it
 * non-null.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Critics;

namespace Common.SharedObject.PersonBases
{
	[Serializable]
	[DataContract]
	public class Commentator : PersonBase
	{
		[DataMember]
		public List<EntityCritics> Critics { get; set; }
	}
}
