/*
 * Exercises the movie suggestion pipeline: GetSuggestedMovies against the shared store and its
 * persisted MoviesToSuggest list, the route of tag degrees, the tags to discredit, the favorite
 * actors drawn from liked roles, and the injection of one compiler's output into another.
 * Store-backed tests add movies under a unique category and user id, because the store is shared
 * for the whole run, and they call RepositoryUpdater.Update before suggesting. The other tests
 * build repositories in memory from Suggestable cinemas, which all share one actor and a note of
 * 4.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Datas;
using Common.Repository;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.PersonBases;
using Common.Suggestions.Movies;
using Common.Suggestions.Movies.Compiler;
using Common.Suggestions.Movies.FavoritesActors;
using Common.Tests.Datas;
using MongoDB.Bson;
using Xunit;

namespace Common.Tests.Suggestions
{
    public class SuggestionTests
    {
        /// <summary>
        /// A fresh id keeps the suggestions persisted for this user apart from those of other
        /// tests.
        /// </summary>
        private static UserConversations User(params (string name, int degree)[] tags)
        {
            var user = new UserConversations { Id = ObjectId.GenerateNewId().ToString() };
            user.TagsLikedForMovies.Elements.AddRange(tags.Select(a => new ElementLiked { Name = a.name, Degree = a.degree }));
            return user;
        }

        private static MovieLiked Liked(string link, ElementLikedMovieType pattern, params RoleLiked[] roles)
        {
            var movie = new MovieLiked { Movie = new FilmBase { Link = link }, Pattern = pattern.ToString() };
            movie.Roles.AddRange(roles);
            return movie;
        }

        /// <summary>
        /// The first tag goes through CinemaStoreTests.Movie with the category and day offset, the
        /// rest are appended, and the movie is saved to the store.
        /// </summary>
        private static Cinema Stored(string category, int daysAgo, params string[] tags)
        {
            var movie = CinemaStoreTests.Movie(Unique.Name("Film "), category, tags[0], daysAgo);
            movie.Tags.AddRange(tags.Skip(1));
            MongoContext.Instance.CinemaFactory.Add(movie);
            return movie;
        }

        [Fact]
        public void SuggestedMoviesPutLikedTagsFirstLeaveSeenMoviesOutAndArePersisted()
        {
            var category = Unique.Name("genre");
            // This movie shares the love tag with two candidates, but the user has already seen
            // it.
            var seen = Stored(category, 8, "love");
            var movies = new[] { Stored(category, 10, "meh"), Stored(category, 11, "love"), Stored(category, 12, "meh"), Stored(category, 13, "love") };
            // A love movie outside the liked category must not appear.
            Stored("autre", 10, "love");
            RepositoryUpdater.Update();
            var user = User(("love", 5), ("meh", 3));
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = category, Degree = 1 });
            user.Movies.Elements.Add(Liked(seen.Link, ElementLikedMovieType.AlreadySeenAndLiked));
            user.Movies.Elements.Add(Liked("/film/elsewhere", ElementLikedMovieType.NotInterested));

            var suggested = MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null);

            // The love movies (degree 5) come before the meh ones (degree 3). Within each tag, the
            // movie with the smaller day offset comes first, and the seen movie is left out.
            Assert.Equal(new[] { movies[1], movies[3], movies[0], movies[2] }.Select(a => a.Link), suggested.Select(a => a.Link));
            var stored = MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id);
            // The persisted list still holds the seen movie, between the meh ones, and once stored
            // it needs no new computation.
            Assert.Equal(new[] { movies[1], movies[3], movies[0], seen, movies[2] }.Select(a => a.Link), stored.Items.Select(a => a.Link));
            Assert.False(stored.ToCompute());

            // A second call returns the same order. After the stored items are reversed and saved,
            // the next call follows the stored order, still without the seen movie, so suggestions
            // come from the persisted list rather than from a new ranking.
            Assert.Equal(suggested.Select(a => a.Link), MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null).Select(a => a.Link));
            stored.Items.Reverse();
            MongoContext.Instance.MoviesToSuggest.AddMovies(new List<MoviesToSuggest> { new MoviesToSuggest { UserId = user.Id, Items = stored.Items } });
            var reloaded = MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null);
            Assert.Equal(new[] { movies[2], movies[0], movies[3], movies[1] }.Select(a => a.Link), reloaded.Select(a => a.Link));
        }

        [Fact]
        public void AUserWithoutLikedTagsIsSuggestedTheMoviesOfItsCategories()
        {
            var category = Unique.Name("genre");
            var movies = new[] { Stored(category, 9, "a"), Stored(category, 10, "b"), Stored(category, 3, "c") };
            RepositoryUpdater.Update();
            var user = User();
            user.CategoriesLikedForMovies.Elements.Add(new ElementLiked { Name = category, Degree = 5 });
            // Before any suggestion, the user has nothing stored to compile from.
            Assert.False(MongoContext.Instance.MoviesToSuggest.ReadyToSetupCompilableState(user.Id));

            var suggested = MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null);

            // With no liked tags, the category's movies are suggested. The movie stored at a 3-day
            // offset is not returned, though the persisted list puts it first.
            Assert.Equal(new[] { movies[0].Link, movies[1].Link }, suggested.Select(a => a.Link));
            var storedLinks = new[] { movies[2], movies[0], movies[1] }.Select(a => a.Link).ToList();
            Assert.Equal(storedLinks, MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id).Items.Select(a => a.Link));

            // A later call whose catalogue holds none of the stored links gets that catalogue.
            var actor = Unique.Name("actor");
            var other = CinemaStoreTests.Movie(Unique.Name("Film "), category, "d", 9, actor: actor);
            MongoContext.Instance.CinemaFactory.Add(other);
            RepositoryUpdater.Update();
            List<Cinema> Suggest(string participant) => MongoContext.Instance.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, new List<string> { participant }, null);
            // Filtering on a participant returns only the new movie with this actor, and an
            // unknown participant returns nothing. Neither call changes the persisted list.
            Assert.Equal(new[] { other.Link }, Suggest(actor).Select(a => a.Link));
            Assert.Empty(Suggest(Unique.Name("nobody")));
            Assert.Equal(storedLinks, MongoContext.Instance.MoviesToSuggest.GetMoviesToSuggest(user.Id).Items.Select(a => a.Link));
        }

        [Fact]
        public void RouteTakesThreeMoviesAtTheTopDegreeThenOneBelow()
        {
            var route = new RouteCycleFactory(User(("a", 5), ("b", 4), ("c", 1)), 5);
            route.Build();
            // Degree 5 gets two steps of three movies, then degree 4 gets one step of one movie;
            // the degree-1 tag gets none.
            Assert.Equal(new[] { (5, 3), (5, 3), (4, 1) }, route.RouteCycle.GetElements().Select(a => (a.TagDegree, a.MoviesCount)));

            route = new RouteCycleFactory(User(("c", 1)), 5);
            route.Build();
            // A user whose only tag has degree 1 has no route at all.
            Assert.False(route.HasRoute());
        }

        private static IMovieSuggestable Suggestable(string link, params string[] tags) =>
            new Cinema { Link = link, Tags = tags.ToList(), SpectatorNote = 4, Actors = { new Actor { Link = "/person/star" } } };

        [Fact]
        public void DiscreditedTagsAreTheLastMovieOnesAndFrequentNotInterestedOnesNotLiked()
        {
            var user = User(("liked", 4));
            var input = new List<IMovieSuggestable> { Suggestable("/last", "a", "b") };
            // Six not-interested movies all carry gore and liked, and the first five also carry
            // thriller.
            for (var i = 0; i < 6; i++)
            {
                input.Add(Suggestable("/no" + i, "gore", "liked", i < 5 ? "thriller" : "x"));
                user.Movies.Elements.Add(Liked("/no" + i, ElementLikedMovieType.NotInterested));
            }
            user.Movies.Elements.Add(Liked("/last", ElementLikedMovieType.AlreadySeenAndLiked));

            var factory = new TagsToDiscreditFactory(new MoviesToSuggestArgs(new MoviesRepository(input), user));
            factory.Build();

            // The discredited tags are those of the last liked movie (a, b) plus gore, found in
            // all six. Thriller, found in five, stays out. Liked, though found in six, stays out
            // because the user likes it.
            Assert.Equal(new[] { "a", "b", "gore" }, factory.Tags);
        }

        [Fact]
        public void FavoriteActorsAreMonumentalRolesAndFourExcellentOnes()
        {
            RoleLiked Role(string actor, NoteOptionsChoiceType pattern) =>
                new RoleLiked { Person = new Actor { Link = "/person/" + actor, FullName = actor }, Pattern = pattern.ToString() };
            // One Monumental role is enough for Mono, while Four has four Excellent roles and
            // Three has only three.
            var movie = Liked("/film/1", ElementLikedMovieType.AlreadySeenAndMyFavorite, Role("Mono", NoteOptionsChoiceType.Monumental));
            movie.Roles.AddRange(Enumerable.Range(0, 4).Select(_ => Role("Four", NoteOptionsChoiceType.Excellent)));
            movie.Roles.AddRange(Enumerable.Range(0, 3).Select(_ => Role("Three", NoteOptionsChoiceType.Excellent)));

            var factory = new FavoritesActorsFactory(new List<IMovieLikable> { movie, Liked("/film/2", ElementLikedMovieType.MustToSee) });
            factory.Build();

            var actors = factory.OutPutRoles.Cast<ActorWithMovieLiked>().ToList();
            // Only Mono and Four qualify, and the second movie, which has no roles, adds nobody.
            Assert.Equal(new[] { "Mono", "Four" }, actors.Select(a => a.Actor.FullName));
            // Four's four roles in one movie give a single Excellent entry.
            Assert.Equal(new[] { NoteOptionsChoiceType.Excellent }, actors[1].Movies.Select(a => a.Appreciation));
        }

        private class GivenCompiler : MoviesToSuggestCompiler
        {
            /// <summary>
            /// Null is passed to the base, and the output repository is set directly from the given
            /// links.
            /// </summary>
            public GivenCompiler(params string[] links) : base(null)
            {
                OutPutMovies = new MoviesRepository(links.Select(a => Suggestable(a)));
            }
        }

        [Fact]
        public void InjectedMoviesReplaceEveryFifthMovie()
        {
            var links = Enumerable.Range(0, 12).Select(i => "/t" + i).ToList();
            // A user with no liked tags keeps the twelve input movies in their given order, as the
            // expected list below shows.
            var compiler = new MoviesByTagsToSuggestCompiler(new MoviesToSuggestArgs(new MoviesRepository(links.Select(a => Suggestable(a))), User())).Compute();

            // The injected movies take indexes 5 and 10, replacing the movies there, so the list
            // keeps its length of twelve.
            compiler.Inject(new GivenCompiler("/i0", "/i1"));

            links[5] = "/i0";
            links[10] = "/i1";
            Assert.Equal(links, compiler.OutPutMovies.Items.Select(a => a.Link));
        }
    }
}
