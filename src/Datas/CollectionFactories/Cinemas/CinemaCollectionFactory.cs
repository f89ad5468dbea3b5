/*
 * Reads and writes Cinema documents in a MongoDB collection. Lookups by link and single-document
 * writes go to the database, while most list queries filter the CinemaEntitiesCache.Instance
 * sequence. Add works as an upsert: it looks up the link and reuses the stored Id before replacing
 * the document. GetMoviesByFilterArgs applies category, tag, date, note and participant filters,
 * and GetSuggestedMovies feeds its unpaged result into MoviesToSuggestFactory before paging.
 * GetMinimizedMovies builds partial Cinema objects from a BSON projection, which
 * GetProjectedMinimizedMovies then filters and pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Repository;
using Common.Suggestions.Movies;
using MongoDB.Bson;
using MongoDB.Driver;
using Common.SharedObject;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Evrifen.Service.Utilities;
using Utility = Evrifen.Service.Utilities.Utility;

namespace Common.Datas.CollectionFactories.Cinemas
{
    public class CinemaCollectionFactory : CollectionFactory<Cinema>
    {
        public CinemaCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        /// <summary>
        /// SingleOrDefault returns null when no stored cinema has the link and throws if more than
        /// one does.
        /// </summary>
        public Cinema GetCinemaByUrl(string link)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.Link == link);
        }

        /// <summary>
        /// Matches come from the cache, not the database, so they reflect whatever the cache
        /// currently holds; an empty url list gives an empty result.
        /// </summary>
        public List<Cinema> GetCinemaByUrls(List<string> urls)
        {
            return
                CinemaEntitiesCache.Instance.Where(a => urls.Contains(a.Link)).ToList();
        }

        public List<Cinema> GetMoviesProjectedThisWeek()
        {
            // Links come from the projected-movies data and are resolved against the cache, so
            // links the cache lacks drop out of the result.
            List<string> links =
                MongoContext.Instance.ProjectedMovies.GetLinkMovies(MovieProjectedType.ThisWeek, -1, -1);
            return GetCinemaByUrls(links);
        }

        public List<Cinema> GetProjectedMovies(DateTime minDate, DateTime maxDate, int start, int offset)
        {
            // Sorts by SeanceNumber before filtering. Comparing .Date on both sides makes the
            // range whole-day inclusive: a minDate of 10:00 still admits a release at 00:00 that
            // day.
            return CinemaEntitiesCache.Instance.OrderByDescending(a => a.SeanceNumber)
                .Where(a => a.ReleaseDate.Date >= minDate.Date && a.ReleaseDate.Date <= maxDate.Date).Skip(start)
                .Take(offset)
                .ToList();
        }

        public override void Add(Cinema cinema)
        {
            var cinemaRetrived = GetCinemaByUrl(cinema.Link);

            if (cinemaRetrived != null)
            {
                // Copying the stored Id makes Update's Id filter hit the existing document instead
                // of inserting a second one for the same link.
                cinema.Id = cinemaRetrived.Id;
                Update(cinema);
                return;
            }
            base.Add(cinema);
        }

        public void Update(Cinema cinema)
        {
            var filter = Builders<Cinema>.Filter.Eq(s => s.Id, cinema.Id);
            // Replaces the whole document matching the Id and blocks until done; if no document
            // has that Id, nothing is written.
            Db.GetCollection<Cinema>(CollectionName).ReplaceOneAsync(filter, cinema).Wait();
        }

        public Cinema GetProjectedCinemaByName(string name)
        {
            // Exact name match, ignoring case under the current culture; when several films share
            // the name, the latest ReleaseDate wins.
            return CinemaEntitiesCache.Instance.OrderByDescending(a => a.ReleaseDate)
                .FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.CurrentCultureIgnoreCase));
        }

        public List<Cinema> GetCinemasByName(string name)
        {
            // Case-insensitive substring match on ExtraNames only, not Name, with the newest
            // release first.
            return CinemaEntitiesCache.Instance.Where(a => a.ExtraNames.Any(b => b.ToLower().Contains(name.ToLower().ToLower()))).OrderByDescending(a => a.ReleaseDate).ToList();
        }

        public List<Cinema> GetCinemasByNames(List<string> names)
        {
            // Exact, case-sensitive match on Name.
            return CinemaEntitiesCache.Instance.Where(a => names.Any(b => a.Name == b)).ToList();
        }
        public List<Cinema> GetCinemaByCategory(List<string> categories)
        {
            // The requested categories are lowercased and trimmed, while stored category names are
            // only lowercased before Contains.
            categories = categories.Select(a => a.ToLower().Trim()).ToList();
            return
                CinemaEntitiesCache.Instance.Where(a => a.Categories.Any(b => categories.Contains(b.Name.ToLower())))
                    .ToList();
        }

        public List<Cinema> GetMoviesByFilterArgs(List<string> categories, List<string> tags, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start = 0,
            int offset = -1)
        {
            // Null lists become empty, which switches the matching filter off below.
            categories = categories ?? new List<string>();
            participants = participants ?? new List<string>();
            tags = tags ?? new List<string>();
            // An offset of -1 becomes the collection's document count, so Take keeps every result
            // up to that count.
            if (offset == -1)
            {
                offset = GetCollectionQuery().Count();
            }
            categories = categories.Select(a => a.ToLower().Trim()).ToList();
            var movies = CinemaEntitiesCache.Instance.OrderByDescending(a => a.ReleaseDate)
                .Where(a =>
                {
                    // A film is kept only if every nested check passes; an empty list or a null
                    // noteEntity skips that check.
                    if (!categories.Any() || (a.Categories.Any(b =>
                                      categories.Any(c =>
                                                         b.Name.
                                                             ToLower() == c))))
                    {
                        // Stored tags are lowercased and compared with the requested tags exactly
                        // as given.
                        if (!tags.Any() || (a.Tags != null && (a.Tags.Any(b =>
                                                    tags.Any(c =>
                                                        b.ToLower() == c)))))
                        {
                            // Both dates at DateTime.MinValue disable the date filter; otherwise
                            // the bounds are inclusive and compare full timestamps, not days.
                            if ((startDate == DateTime.MinValue && endDate == DateTime.MinValue) || (a.ReleaseDate >= startDate && a.ReleaseDate <= endDate))
                            {
                                // Equal keeps notes strictly between Note and the next whole
                                // number, so Note 3 keeps 3.5 but not 3 or 4. GreatThan and
                                // LessThan are strict, and any other operator rejects every film.
                                if (noteEntity == null ||
                                    ((noteEntity.Operator == NoteOperatorEnum.Equal
                                      && ((a.SpectatorNote) > (noteEntity.Note)
                                          &&
                                          ((a.SpectatorNote) < (Math.Truncate(noteEntity.Note + 1))))) ||
                                     ((noteEntity.Operator == NoteOperatorEnum.GreatThan
                                       &&
                                       ((a.SpectatorNote) > noteEntity.Note)) ||
                                      ((noteEntity.Operator == NoteOperatorEnum.LessThan)
                                       &&
                                       (a.SpectatorNote < noteEntity.Note)))))
                                {
                                    // A participant matches when any actor, director, producer or
                                    // writer full name equals it, ignoring case.
                                    if (!participants.Any() ||
                                        participants.Any(
                                            b =>
                                                a.Actors.Any(c => c.FullName.ToLower() == b.ToLower())
                                                ||
                                                a.Directors.Any(c => c.FullName.ToLower() == b.ToLower())
                                                ||
                                                a.Producers.Any(c => c.FullName.ToLower() == b.ToLower())
                                                ||
                                                a.Writers.Any(c => c.FullName.ToLower() == b.ToLower())
                                            ))
                                        return true;
                                }
                            }
                        }
                    }
                    return false;
                })
                .OrderByDescending(a => a.ReleaseDate)
                .ThenByDescending(a => a.SeanceNumber)
                .Skip(start)
                .Take(offset).ToList();
            // Fills an empty Photo from the first Photos image, changing the returned Cinema
            // objects themselves.
            movies.ForEach(cinema =>
            {
                if (cinema.Photo.IsNullOrEmpty() && cinema.Photos.Any())
                    cinema.Photo = cinema.Photos[0].Image;
            });
            return movies.OrderByDescending(a => a.ReleaseDate).ToList();
        }

        /// <summary>
        /// Starts from films filtered by the user's liked categories and tags. Paging is applied
        /// only after the suggestion build and the photo and projected checks; an offset of -1
        /// keeps every film.
        /// </summary>
        public List<Cinema> GetSuggestedMovies(UserConversations user, DateTime startDate, DateTime endDate, List<string> participants, NoteArgumentEnity noteEntity, int start = 0,
            int offset = -1)
        {
            // Missing liked lists are created on the passed user object, so the caller's user is
            // changed.
            if (user.CategoriesLikedForMovies == null)
                user.CategoriesLikedForMovies = new ElementsSystemLiked();
            List<ElementLiked> CategoriesMovies = user.CategoriesLikedForMovies.Elements;
            if (user.TagsLikedForMovies == null)
                user.TagsLikedForMovies = new ElementsSystemLiked();
            List<ElementLiked> TagsLikedForMovies = user.TagsLikedForMovies.Elements;
            // Filtering runs with start 0 and offset -1, so the suggestion factory sees every
            // matching film. A null Elements list yields null here, which GetMoviesByFilterArgs
            // treats as no filter.
            var moviesToSuggest = new MoviesToSuggestFactory(new MoviesToSuggestArgs(
                new MoviesRepository(
                    GetMoviesByFilterArgs(CategoriesMovies?.Select(a => a.Name.ToLower()).ToList(),
                                          TagsLikedForMovies?.Select(a => a.Name.ToLower()).ToList(), startDate,
                                          endDate, participants, noteEntity, 0, -1).ToList<IMovieSuggestable>()),
                user
                ));
            moviesToSuggest.Build();
            // The as cast turns any suggestable that is not a Cinema into a null entry.
            return moviesToSuggest.OutPutMovies.Items.Where(a => a.HasPromotionalPhoto() && a.AreadyProjected()).Skip(start).Take(offset == -1 ? int.MaxValue : offset).Select(a => a as Cinema).ToList();
        }

        public void AddMovieTag(string movieUrl, string tag)
        {
            // Reads straight from the database rather than the cache, then writes back through
            // Update.
            Cinema cinema = GetCollectionQuery().SingleOrDefault(a => a.Link == movieUrl);
            if (cinema == null)
                return;
            if (cinema.Tags == null)
                cinema.Tags = new List<string>();
            // The duplicate check ignores case, so adding "Drama" when "drama" exists adds
            // nothing, though Update still runs.
            if (cinema.Tags.All(a => a.ToLower() != tag.ToLower()))
                cinema.Tags.Add(tag);
            Update(cinema);
        }

        public void RemoveMovieTag(string movieUrl, string tag)
        {
            Cinema cinema = GetCollectionQuery().SingleOrDefault(a => a.Link == movieUrl);
            if (cinema?.Tags == null)
                return;
            // Remove is case-sensitive and drops only the first exact match; Update runs even when
            // nothing was removed.
            cinema.Tags.Remove(tag);
            Update(cinema);
        }
        public List<Cinema> GetMoviesByLessTags(int start, int offset)
        {
            // Films with null Tags are left out; fewest tags come first, and ties keep cache order
            // because OrderBy is stable.
            return CinemaEntitiesCache.Instance.AsEnumerable().Where(a => a.Tags != null).OrderBy(a => a.Tags.Count).Skip(start).Take(offset).ToList();
        }

        public void DeleteCinemasByUrls(List<string> urls)
        {
            // GetItems is filtered in memory by link, and each match is then deleted separately by
            // Id.
            var toDelete = GetItems().Where(a => urls.Any(b => b == a.Link)).ToList();
            if (!toDelete.Any())
                return;
            toDelete.ForEach(DeleteCinema);
        }

        public void DeleteCinema(Cinema cinema)
        {
            var filter = Builders<Cinema>.Filter.Eq(s => s.Id, cinema.Id);
            // Removes at most one document and blocks until the delete finishes.
            Db.GetCollection<Cinema>(CollectionName).DeleteOneAsync(filter).Wait();
        }

        public List<Cinema> GetMinimizedMovies()
        {
            var result = new List<Cinema>();
            // The projection keeps six fields, so the Cinema objects built here have no other
            // properties set.
            var task = Db.GetCollection<BsonDocument>(CollectionName)
                .Find(new BsonDocument())
                .Project(Builders<BsonDocument>.Projection.Include("_id")
                                               .Include("Name")
                                               .Include("Link")
                                               .Include("Photo")
                                               .Include(CinemaLabel.SeanceNumber)
                                               .Include(CinemaLabel.ReleaseDate)).ToListAsync();
            task.Wait();
            task.Result.ForEach(item =>
            {
                // A BsonNull field falls back to an empty string, 0 or DateTime.MinValue; a field
                // missing from the document makes the indexer throw instead.
                Cinema cinema = new Cinema
                {
                    Id=item["_id"].AsObjectId.ToString(),
                    Name = item["Name"].GetType() == typeof(BsonNull) ? string.Empty : item["Name"].AsString,
                    Photo = item["Photo"].GetType() == typeof(BsonNull) ? string.Empty : item["Photo"].AsString,
                    Link = item["Link"].GetType() == typeof(BsonNull) ? string.Empty : item["Link"].AsString,
                    SeanceNumber = item[CinemaLabel.SeanceNumber].GetType() == typeof(BsonNull)
                                   ? 0
                                   : item[CinemaLabel.SeanceNumber].AsInt32,
                    ReleaseDate = item[CinemaLabel.ReleaseDate].GetType() == typeof(BsonNull)
                                   ? DateTime.MinValue
                                   : item[CinemaLabel.ReleaseDate].ToUniversalTime()
                };
                result.Add(cinema);
            });
            return result;
        }

        public List<Cinema> GetProjectedMinimizedMovies(DateTime minDate, DateTime maxDate, int start, int offset)
        {
            // Reloads every minimized film on each call, then applies the same whole-day range and
            // paging as GetProjectedMovies.
            return GetMinimizedMovies().OrderByDescending(a => a.SeanceNumber)
                .Where(a => a.ReleaseDate.Date >= minDate.Date && a.ReleaseDate.Date <= maxDate.Date).Skip(start)
                .Take(offset)
                .ToList();
        }
    }
}
