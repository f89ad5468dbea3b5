/*
 * Checks that FilesOpinionMapper maps a sentence to the opinion of the first word list it matches,
 * and to None when no list matches.
 */
using Common.FilesMapper;
using Common.SharedObject.Critics;
using Xunit;

namespace Common.Tests.FilesMapper
{
    public class FilesOpinionMapperTests
    {
        [Theory]
        [InlineData("Un CHEF-D'ŒUVRE, pas mal du tout", MovieOpinionEnum.Excellent)]
        [InlineData("Plutôt sympa mais un peu ennuyeux", MovieOpinionEnum.JustGood)]
        [InlineData("Franchement nul", MovieOpinionEnum.Bad)]
        [InlineData("Vu hier soir", MovieOpinionEnum.None)]
        public void SentencesTakeTheOpinionOfTheFirstListThatMatches(string sentence, MovieOpinionEnum opinion)
        {
            Assert.Equal(opinion, FilesOpinionMapper.Instance.GetOpinion(sentence));
        }
    }
}
