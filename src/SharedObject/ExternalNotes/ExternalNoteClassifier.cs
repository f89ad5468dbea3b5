/*
 * Orders external notes with the known providers first, in their fixed slot order, and then the
 * remaining notes in input order. Only the first note is kept for each site.
 */
using System.Collections.Generic;
using System.Linq;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.SharedObject.ExternalNotes
{
	public static class ExternalNoteClassifier
	{
		public static List<ExternalNote> GetExternalNotesClassified(List<ExternalNote> notes)
		{
			// One empty placeholder per known provider, indexed by the provider's slot number.
			var result = GetResult(ExternalNoteProviderClassified.Instance.Count).ToList();


			foreach (var note in notes)
			{
				foreach (var e in ExternalNoteProviderClassified.Instance)
				{
					if (note.Site == e.Key)
					{
						// Only the first note for a known site takes its slot; later ones with the
						// same site are skipped.
						if (result.All(a => a.Site != note.Site))
						{
							result[e.Value] = note;
						}
					}
				}
			}

			// Drops the slots that no note filled.
			result = result.Where(
				a => !Utility.IsNullOrEmpty(a.Site)
				).ToList();

			// The Where is lazy, so each check sees notes already added, and a repeated unknown
			// site is added once. Example: [AlloCiné, X, IMDb] becomes [IMDb, AlloCiné, X].
			notes
				.Where(a => result.All(b => a.Site != b.Site))
				.ForEach(result.Add);

			return result;
		}

		private static IEnumerable<ExternalNote> GetResult(int count)
		{
			var result = new List<ExternalNote>();

			for (var i = 0; i < count; i++)
			{
				result.Add(new ExternalNote());
			}
			return result;
		}
	}
}
