/*
 * Data contract for a question: its element, query text, popularity and position.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Questions
{
	[DataContract]
	public class Question : Data
	{
		[DataMember]
		public string Element { get; set; }

		[DataMember]
		public string Query { get; set; }

		[DataMember]
		public long Popularity { get; set; }

		[DataMember]
		public long Position { get; set; }
	}
}
