/*
 * Checks how a Cinema turns its notes, genres and people into display sentences, how a liked movie
 * shows the user's note, and how CriticsFromCommentsFactory groups commentators' sentences by
 * opinion for one movie link. Each test builds its objects in memory and compares the produced
 * strings or groups with exact expected values.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Common.SharedObject;
using Common.SharedObject.Category;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.Critics;
using Common.SharedObject.ExternalNotes;
using Common.SharedObject.PersonBases;
using Xunit;

namespace Common.Tests.SharedObject
{
    public class CinemaSentenceTests
    {
        [Fact]
        public void ExternalNotesAreRankedThenUnknownSitesOnceEach()
        {
            var cinema = new Cinema
            {
                ExternalNotes = new List<ExternalNote>
                {
                    new ExternalNote { Site = "SensCritique", Note = "7.1" },
                    new ExternalNote { Site = "Cinétoile", Note = "3" },
                    new ExternalNote { Site = "IMDb", Note = "7.5", VoterCount = 1200 },
                    new ExternalNote { Site = "SensCritique", Note = "6" },
                    new ExternalNote { Site = "Cinétoile", Note = "4" },
                    new ExternalNote { Site = "AlloCiné", Note = "3,8", VoterCount = 90 }
                }
            };

            // The two sites that carry vote counts are listed first, in a fixed order whatever
            // their input position. The other sites follow in order of first appearance. A
            // repeated site keeps only its first note (7.1, not 6; 3, not 4). Notes are copied as
            // given text, and an entry without a vote count ends with a space before the newline.
            Assert.Equal("IMDb : 7.5 (1200 votants)\nAlloCiné : 3,8 (90 votants)\nSensCritique : 7.1 \nCinétoile : 3 \n",
                cinema.GetExternalNoteSentence());
            // When external notes exist, the default presentation is exactly the external note
            // sentence.
            Assert.Equal(cinema.GetExternalNoteSentence(), cinema.GetMovieDefaultPresentation());
        }

        [Fact]
        public void PresentationAndNoteSentencesWithoutExternalNotes()
        {
            // The weighted local note below is expected as 4.3 with a dot, which depends on the
            // current culture. The spectator note still shows as 3,5, so its separator does not
            // come from this setting.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            var cinema = new Cinema
            {
                SpectatorNote = 3.5, Categories = { new CategoryBase { Name = "Drame" }, new CategoryBase { Name = "Polar" } },
                Directors = { new Director { FullName = "Agnès Varda" } }, Actors = { new Actor { FullName = "A" }, new Actor { FullName = "B" } },
                LocalCritics = new SpectatorCritics { Notes = { new CriticNote { Note = 4, VotersCount = 2 }, new CriticNote { Note = 5, VotersCount = 1 } } }
            };

            // Without external notes the presentation is built from the spectator note, the genres
            // joined by " ; " with a trailing double space, the directors and the actors.
            Assert.Equal("AlloCiné : 3,5/5 \nGenre : Drame ; Polar  \nFilm de Agnès Varda \nAvec A ; B", cinema.GetMovieDefaultPresentation());
            // Voters weight the notes: (4 × 2 + 5 × 1) / 3 = 4.33, shown with one decimal, and the
            // voters add up to 3.
            Assert.Equal("Evrifen : 4.3/5 (3 votants) \n", cinema.GetLocalNoteSentence());
            // No critic notes give an empty sentence rather than a zero note.
            Assert.Equal("", new Cinema { LocalCritics = new SpectatorCritics() }.GetLocalNoteSentence());

            var liked = new MovieLiked { Movie = new FilmBase() };
            // A liked movie with no local critics gives an empty sentence.
            Assert.Equal("", liked.GetYourNotePresentation());
            liked.LocalCritics.Elements.AddRange(new[] { 4, 5 }.Select(a => new MovieItemLiked { Degree = a }));
            Assert.Equal(4.5, liked.LocalCritics.GetGlobalNote());
            // The global note is 4.5 but the sentence shows 4, so the shown value is not rounded
            // half up.
            Assert.Equal("Votre note : 4/5", liked.GetYourNotePresentation());
        }

        [Fact]
        public void CriticsGroupSentencesPerOpinionIgnoringCase()
        {
            Commentator Critic(string movie, MovieOpinionEnum opinion, params string[] sentences)
            {
                var critics = new EntityCritics { MovieLink = movie, Opinion = opinion };
                critics.Sentences.AddRange(sentences);
                return new Commentator { Critics = new List<EntityCritics> { critics } };
            }
            var commentators = new List<Commentator>
            {
                Critic("/film", MovieOpinionEnum.Excellent, "Chef-d'œuvre", "Sublime"), Critic("/film", MovieOpinionEnum.Excellent, "CHEF-D'ŒUVRE"),
                Critic("/film", MovieOpinionEnum.Bad, "Ennuyeux"), Critic("/other", MovieOpinionEnum.JustGood, "Correct")
            };

            // Only critics whose MovieLink equals the given link are used.
            var factory = new CriticsFromCommentsFactory(commentators, "/film");
            factory.SetUpCritics();

            var excellent = factory.CriticsFromComments.ExcellentOpinionsOnMovie;
            // Sentences are grouped ignoring case and keep the first spelling, so the two
            // spellings of the first sentence count 2.
            Assert.Equal(new[] { ("Chef-d'œuvre", 2), ("Sublime", 1) }, excellent.Items.Select(a => (a.Sentence, a.NumberOfPerson)));
            // Percentages count sentences on the requested link: three of the four are excellent
            // (75) and one is bad (25). The sentence on /other is ignored, which leaves no
            // just-good group, hence null.
            Assert.Equal(75, excellent.Poucentage);
            Assert.Null(factory.CriticsFromComments.JustGoodOpinionsOnMovie);
            Assert.Equal(25, factory.CriticsFromComments.BadOpinionsOnMovie.Poucentage);
        }
    }
}
