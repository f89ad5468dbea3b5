/*
 * Question variant carrying sample Cinema entries; the constructor starts Samples as an empty
 * list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Questions
{
	[DataContract]
	public class QuestionOnTagMovies : Question
	{
		public QuestionOnTagMovies()
		{
			Samples = new List<Cinema>();
		}

		[DataMember]
		public List<Cinema> Samples { get; set; }
	}
}
