/*
 * Builds a CriticsFromComments for one movie from a set of commentators. The private constructor
 * creates the empty result, and the public one chains to it, so CriticsFromComments is never null
 * but holds only nulls until SetUpCritics runs. SetUpCritics calls GetOpinions once per opinion
 * level. For that level, GetOpinions groups the matching critics' sentences without regard to case
 * and counts them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.SharedObject.PersonBases;

namespace Common.SharedObject.Critics
{
	public class CriticsFromCommentsFactory
	{
		public CriticsFromComments CriticsFromComments { get; private set; }

		private readonly IEnumerable<Commentator> _commentators;
		private readonly string _movieLink;

		private CriticsFromCommentsFactory()
		{
			CriticsFromComments = new CriticsFromComments();
		}

		public CriticsFromCommentsFactory(IEnumerable<Commentator> commentators, string movieLink) : this()
		{
			_commentators = commentators;
			_movieLink = movieLink;
		}

		public void SetUpCritics()
		{
			CriticsFromComments.ExcellentOpinionsOnMovie = GetOpinions(MovieOpinionEnum.Excellent);
			CriticsFromComments.JustGoodOpinionsOnMovie = GetOpinions(MovieOpinionEnum.JustGood);
			CriticsFromComments.BadOpinionsOnMovie = GetOpinions(MovieOpinionEnum.Bad);
		}

		/// <summary>
		/// Returns null when no commentator has a critic for this movie and opinion, which leaves
		/// that slot of CriticsFromComments empty.
		/// </summary>
		private OpinionsOnMovie GetOpinions(MovieOpinionEnum movieOpinion)
		{
			OpinionsOnMovie numberOfUserOpinion = null;

			var commentators = _commentators
				.Where(
					a => a
						.Critics
						.Any(
							b => b.MovieLink == _movieLink
								&& b.Opinion == movieOpinion)).ToList();

			if (commentators.Any())
			{
				numberOfUserOpinion = new OpinionsOnMovie
				{
					Type = movieOpinion
				};

				// SingleOrDefault throws if a commentator holds two critics with the same movie
				// link and opinion.
				commentators.ForEach(commentator =>
				{
					var critics = commentator.Critics.SingleOrDefault(a => a.MovieLink == _movieLink && a.Opinion == movieOpinion);
					critics?.Sentences.ForEach(sentence =>
					{
						// A sentence not yet present, ignoring case, starts a new item with count
						// 1 and keeps its first spelling; a repeat only increments that item.
						if (!numberOfUserOpinion.Items.Any() || numberOfUserOpinion.Items.All(b => b.Sentence.ToLower() != sentence.ToLower()))
						{
							numberOfUserOpinion.Items.Add(new OpinionsOnMovieItem
							{
								Sentence = sentence,
								NumberOfPerson = 1
							});
						}
						else
						{
							var item = numberOfUserOpinion.Items.SingleOrDefault(a => a.Sentence.ToLower() == sentence.ToLower());
							if (item != null)
							{
								item.NumberOfPerson++;
							}
						}
					});
				});

				// The divisor is every commentator, not just the matching ones, and is at least 1
				// here because commentators.Any() passed. Example: 4 commentators, two giving
				// Excellent with sentences "Great", "fun" and "great" give Great=2, fun=1, so 3 /
				// 4 * 100 = 75.
				numberOfUserOpinion.Poucentage = ((double)numberOfUserOpinion.Items.Sum(a => a.NumberOfPerson) / _commentators.Count()) * 100;
			}

			return numberOfUserOpinion;
		}
	}
}
