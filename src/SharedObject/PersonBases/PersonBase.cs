/*
 * Base person record with names, photo and link, exposing them through the Data overrides. It
 * declares identity by FullName, and KnownType lets the data contract serializer accept the listed
 * subclasses where a PersonBase is declared.
 */
using System;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.PersonBases
{
	[Serializable]
	[DataContract]
	[KnownType(typeof(Creator))]
	[KnownType(typeof(Writer))]
	[KnownType(typeof(Producer))]
	[KnownType(typeof(Director))]
	[KnownType(typeof(Actor))]
	public class PersonBase : Data, IEquatable<PersonBase>, ILinkable
	{
		[DataMember]
		public string FullName { get; set; }

		[DataMember]
		public string FirstName { get; set; }

		[DataMember]
		public string LastName { get; set; }

		[DataMember]
		public string Photo { get; set; }

		[DataMember]
		public string Link { get; set; }

		/// <summary>
		/// Turns the HTML entity "&amp;amp;" back into "&amp;"; FullName must be non-null.
		/// </summary>
		public override string GetName()
		{
			return FullName.Replace("&amp;", "&");
		}

		public override string GetLink()
		{
			return Link;
		}

		public override string GetImage()
		{
			return Photo;
		}

		public bool Equals(PersonBase other)
		{
			if (other == null)
			{
				return false;
			}

			if (ReferenceEquals(this, other))
			{
				return true;
			}

			// Equality is the ordinal, case-sensitive comparison of FullName, which must be
			// non-null on this instance.
			return FullName.Equals(other.FullName);
		}
	}
}
