/*
 * Writes a sentence for news that mentions the lead actor of a supplied cinema, naming both the
 * actor and the film, and marks the news at level 3.
 */
using Common.SharedObject.Cinemas;
using Evrifen.Service.Utilities;
using System;
using System.Linq;

namespace Common.ENews
{
    public class UserNewsSentenceCinemaActorFactory : UserNewsSentenceFactory
    {
        private readonly Cinema _cinema;

        public UserNewsSentenceCinemaActorFactory(UserNewsTracked news, Cinema cinema, string text) : base(news, text)
        {
            _cinema = cinema;
        }

        public override void Buid()
        {
            base.Buid();
            if (IsRepeat())
            {
                return;
            }
            // Uses a lower-case "on" while the summary is still empty, because UserNewsFactory
            // later places its intro before it.
            TextBuild += (Utility.IsNullOrEmpty(Text) ? "on " : "On ");
            TextBuild += $" {TextIntro} '{_cinema.Actors[0].FullName}' qui a joué dans le film {_cinema.Name}. ";
            News.Mark(3);
        }

        protected override bool IsRepeat()
        {
            // The sentence is skipped if either the actor's name or the film's name already
            // appears in the summary.
            return Text.Contains(_cinema.Actors[0].FullName) || Text.Contains(_cinema.Name);
        }
    }
}
