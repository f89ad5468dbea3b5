/*
 * Serializable data contract whose only state is one string, DialogState.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
	[Serializable]
	[DataContract]
	public class Botperuserinconversationdata
	{
		[DataMember]
		public string DialogState { get; set; }
	}
}
