using System.Collections.Generic;
using Common.SharedObject.Cinemas;
using Common.SharedObject.ExternalNotes;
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

            Assert.Equal("IMDb : 7.5 (1200 votants)\nAlloCiné : 3,8 (90 votants)\nSensCritique : 7.1 \nCinétoile : 3 \n",
                cinema.GetExternalNoteSentence());
        }
    }
}
