/*
 * PersonBase subtype that adds no members of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
	[Serializable]
	[DataContract]
	public class TechnicianMember : PersonBase
	{
	}
}
