/*
 * Lazily created single map from provider name to slot index. The classifier uses Count as the
 * number of slots and each value as a list index, so values must run from 0 to Count - 1.
 */
using System.Collections.Generic;

namespace Common.SharedObject.ExternalNotes
{
	public class ExternalNoteProviderClassified : Dictionary<string, int>
	{
		private static ExternalNoteProviderClassified _instance;

		private ExternalNoteProviderClassified()
		{
			Add(ExternalNoteProvider.ImDb, 0);
			Add(ExternalNoteProvider.Allocine, 1);
			Add(ExternalNoteProvider.SensCritique, 2);
			Add(ExternalNoteProvider.RottenTomatoes, 3);
			Add(ExternalNoteProvider.LInternaute, 4);
		}

		public static ExternalNoteProviderClassified Instance
		{
			get { return _instance ?? (_instance = new ExternalNoteProviderClassified()); }
		}
	}
}
