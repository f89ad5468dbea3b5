/*
 * Data contract holding a degree, a pattern and a comment, which ElementLiked extends with a name
 * and image.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
	[DataContract]
	public class ElementBaseLiked : IAddableToUserElements
	{
		[DataMember]
		public int Degree { get; set; }

		[DataMember]
		public string Pattern { get; set; }

		[DataMember]
		public string Comment { get; set; }
	}
}
