/*
 * PersonBase subtype marked IGetListable, adding no members.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
	[Serializable]
	[DataContract]
	public class Creator : PersonBase, IGetListable
	{
	}
}
