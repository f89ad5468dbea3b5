/*
 * Writes a sentence for news that names a movie the user liked, and marks the news at level 4.
 * Only movies whose Pattern is AlreadySeenAndLiked get a sentence; for any other movie Buid
 * returns with TextBuild unset.
 */
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using System;
using System.Linq;

namespace Common.ENews
{
    public class UserNewsSentenceMovieFactory : UserNewsSentenceFactory
    {
        private readonly MovieLiked _movieLiked;

        public UserNewsSentenceMovieFactory(UserNewsTracked news, MovieLiked model, string text) : base(news, text)
        {
            _movieLiked = model;
        }

        public override void Buid()
        {
            base.Buid();
            if (IsRepeat())
            {
                return;
            }
            // Pattern is stored as a string, so it is compared with the enum member's name.
            if (_movieLiked.Pattern != ElementLikedMovieType.AlreadySeenAndLiked.ToString())
            {
                return;
            }
            TextBuild += (Utility.IsNullOrEmpty(Text) ? "on " : "On ");
            TextBuild += $" {TextIntro} '{_movieLiked.Movie.Name}'. ";
            News.Mark(4);
        }

        protected override bool IsRepeat()
        {
            return Text.Contains(_movieLiked.Movie.Name);
        }
    }
}
