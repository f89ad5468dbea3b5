/*
 * Stores one MoviesToSuggest document per user id and keeps it current by upserting: AddMovies and
 * SetUpToCompile look the user up, then either insert or replace. Update falls back to Add when
 * the document has no Id, so callers can pass new or loaded objects alike. SetUpToCompile and
 * ReadyToSetupCompilableState both create an empty document for an unknown user, so calling either
 * one registers that user.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject;
using Evrifen.Service.Utilities;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.CineData
{
    public class MoviesToSuggestCollectionFactory : CollectionFactory<MoviesToSuggest>
    {
        public MoviesToSuggestCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public List<MoviesToSuggest> GetMovies(int start, int offset)
        {
            // start is the number of documents skipped and offset is the page size; no ordering is
            // applied.
            return GetCollectionQuery().Skip(start).Take(offset).ToList();
        }

        public MoviesToSuggest GetMoviesToSuggest(string userid)
        {
            return GetCollectionQuery().SingleOrDefault(a => a.UserId == userid);
        }

        public void AddMovies(List<MoviesToSuggest> list)
        {
            list.ForEach(suggestion =>
            {
                var oldSuggestion =
                    GetCollectionQuery().SingleOrDefault(a => a.UserId == suggestion.UserId);

                if (oldSuggestion == null)
                {
                    Add(suggestion);
                }
                else
                {
                    // Copying the stored Id lets Update replace the existing document instead of
                    // adding a second one for the same user.
                    suggestion.Id = oldSuggestion.Id;

                    Update(suggestion);
                }
            });
        }

        public void Update(MoviesToSuggest suggestion)
        {
            if (suggestion == null) return;

            if (Utility.IsNullOrEmpty(suggestion.Id))
            {
                Add(suggestion);
            }
            else
            {
                var filter = Builders<MoviesToSuggest>.Filter.Eq(s => s.Id, suggestion.Id);

                Db.GetCollection<MoviesToSuggest>(CollectionName).ReplaceOneAsync(filter, suggestion).Wait();
            }
        }

        public void SetUpToCompile(string userid)
        {
            var suggestion = GetCollectionQuery().SingleOrDefault(a => a.UserId == userid);

            if (suggestion != null)
            {
                suggestion.ToCompile = true;

                Update(suggestion);
            }
            else
            {
                AddNewMovie(userid);
            }
        }

        public bool ReadyToSetupCompilableState(string userid)
        {
            MoviesToSuggest userSuggestion = GetCollectionQuery().SingleOrDefault(a => a.UserId == userid);

            if (userSuggestion == null)
            {
                AddNewMovie(userid);
                return false;
            }

            var count = userSuggestion.Items.Count(a => a.Suggested);

            // Ready only when exactly 12 items are marked Suggested; 11 or 13 both give false.
            return count == 12;
        }

        private void AddNewMovie(string userid)
        {
            // Only UserId and CreationDate, in local time, are set; the other fields keep their
            // defaults.
            this.Add(new MoviesToSuggest()
            {
                UserId = userid,
                CreationDate = System.DateTime.Now
            });
        }
    }
}
