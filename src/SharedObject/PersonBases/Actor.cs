/*
 * A person with a role and an EvaluateElement, which the constructor creates so it is never null
 * initially.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
	[Serializable]
	[DataContract]
	public class Actor : PersonBase
	{
		public Actor()
		{
			EvaluateElement = new EvaluateElement();
		}

		[DataMember]
		public string Role { get; set; }

		[DataMember]
		public EvaluateElement EvaluateElement { get; set; }
	}
}
