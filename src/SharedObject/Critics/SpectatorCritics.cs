/*
 * Spectator notes with their voter counts, plus comment-based critics; derives the global note as
 * a voter-weighted mean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Common.SharedObject.Critics
{
	[Serializable]
	[DataContract]
	public class SpectatorCritics
	{
		public SpectatorCritics()
		{
			Notes = new List<CriticNote>();
		}

		[DataMember]
		public List<CriticNote> Notes { get; set; }

		[DataMember]
		public CriticsFromComments CriticsFromComments { get; set; }

		public bool HasGlobalNote()
		{
			// True only when at least one voter exists across all notes.
			return GetNotersCount() > 0;
		}

		/// <summary>
		/// Mean of the notes, each weighted by its voters.
		/// </summary>
		public double GetGlobalNote()
		{
			var noters = GetNotersCount();
			// The zero check also covers a null Notes list. Example: Note 4 with 3 voters and Note
			// 2 with 1 voter gives (12 + 2) / 4 = 3.5.
			return noters == 0 ? 0 : (double)Notes.Sum(a => a.Note * a.VotersCount) / noters;
		}

		public int GetNotersCount()
		{
			// A null Notes list counts as zero voters.
			return Notes?.Sum(a => a.VotersCount) ?? 0;
		}
	}
}
