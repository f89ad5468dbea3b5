/*
 * Adds a name and image to ElementBaseLiked; HasThisDegree tests the inherited Degree for exact
 * equality and GetName returns Name unchanged.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
	[Serializable]
	[DataContract]
	public class ElementLiked : ElementBaseLiked, IElementLiked
	{
		[DataMember]
		public string Name { get; set; }

		[DataMember]
		public string Image { get; set; }

		public bool HasThisDegree(int degree)
		{
			return Degree == degree;
		}

		public string GetName()
		{
			return Name;
		}
	}
}
