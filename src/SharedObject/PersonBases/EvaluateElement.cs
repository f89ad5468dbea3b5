/*
 * Serializable data-contract class that declares no members of its own.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.PersonBases
{
	[Serializable]
	[DataContract]
	public class EvaluateElement
	{
	}
}
