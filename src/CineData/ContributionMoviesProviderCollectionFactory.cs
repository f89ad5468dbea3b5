/*
 * Keeps movie providers, each holding named categories of movies, in one MongoDB collection and
 * edits them by read-modify-replace. A provider is found by case-insensitive name, its in-memory
 * Categories list is changed, then Update writes the whole provider back by Id. Category add,
 * update and delete match names exactly, while the extra-name methods match the category name
 * ignoring case. Read methods search across providers for a category id or for a movie name and
 * year, and collect category names as tags.
 */
using System.Collections.Generic;
using System.Linq;
using Common.Datas.CollectionFactories;
using Common.SharedObject;
using MoreLinq;
using MongoDB.Driver;
using MongoDB.Driver.Linq;

namespace Common.CineData
{
    public class ContributionMoviesProviderCollectionFactory : CollectionFactory<ContributionMoviesProvider>
    {
        public ContributionMoviesProviderCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public ContributionMoviesProvider GetProvider(string name)
        {
            // Throws if two providers share a name once lowercased, and gives null when none
            // matches.
            return GetCollectionQuery()
                .SingleOrDefault(a => a.Name.ToLower() == name.ToLower());
        }

        public void Update(ContributionMoviesProvider provider)
        {
            var filter = Builders<ContributionMoviesProvider>.Filter.Eq(s => s.Id, provider.Id);

            // Blocks until the stored provider with the same Id is replaced by this object.
            Db.GetCollection<ContributionMoviesProvider>(CollectionName).ReplaceOneAsync(filter, provider).Wait();
        }

        public ContributionMoviesCategory AddCategory(string name, ContributionMoviesCategory category)
        {
            var provider = GetProvider(name);

            // A category is added only when the provider exists and has no category with the exact
            // same name; it then gets a fresh Guid. The argument is returned either way, so the
            // result does not show whether it was stored.
            if (provider != null && provider.Categories.All(a => a.Name != category.Name))
            {
                category.Id = System.Guid.NewGuid();

                provider.Categories.Add(category);

                Update(provider);
            }

            return category;
        }

        public void UpdateCategory(string providerName, ContributionMoviesCategory category)
        {
            // A category with a null or empty movie list is never written, so this cannot be used
            // to clear a category's movies.
            if (category.Movies == null || !category.Movies.Any()) return;

            var provider = GetProvider(providerName);

            if (provider != null && provider.Categories.SingleOrDefault(a => a.Name == category.Name) != null &&
                provider.Categories.Any(a => a.Name == category.Name))
            {
                // The old category is removed and the given one is appended, so it moves to the
                // end of the list and all its fields, Id included, come from the argument.
                provider.Categories.RemoveWhere(a => a.Name == category.Name);

                provider.Categories.Add(category);

                Update(provider);
            }
        }

        public void DeleteCategory(string providerName, string categoryName)
        {
            var provider = GetProvider(providerName);

            if (provider != null)
            {
                var category = provider.Categories.SingleOrDefault(a => a.Name == categoryName);

                if (category != null)
                {
                    provider.Categories.Remove(category);

                    Update(provider);
                }
            }
        }

        public List<ContributionMoviesItem> GetMovies(System.Guid categoryId)
        {
            var movieProvider = GetCollectionQuery()
                .SingleOrDefault(a => a.Categories.Any(b => b.Id == categoryId));

            if (movieProvider == null)
                return null;

            // Gives null when no provider holds the id, and also when the matching category has no
            // movie list.
            var category = movieProvider.Categories.SingleOrDefault(a => a.Id == categoryId);

            return category?.Movies;
        }

        public List<string> GetTagsByProviders(string movieName, string year)
        {
            List<string> tags = new List<string>();

            // A movie counts when its name equals movieName ignoring case and its year matches
            // exactly. Each matching category's name becomes a tag, and Distinct then drops names
            // shared by several providers.
            GetCollectionQuery().ForEach(contributor => contributor.Categories.AsParallel().ForEach(category =>
            {

                if (category.Movies != null)
                {
                    if (category.Movies.Any(a => a.Name.ToLower() == movieName.ToLower() && a.Year == year))
                    {
                        tags.Add(category.Name);
                    }
                }
            }));

            return tags.Distinct().ToList();
        }

        public void AddExtraNameToCategory(string contributorName, string categoryName, string extraName)
        {
            var contributor = GetProvider(contributorName);

            if (contributor != null)
            {
                var category =
                    contributor.Categories.SingleOrDefault(a => a.Name.ToLower() == categoryName.ToLower());

                if (category != null)
                {
                    // The change is saved by replacing the provider, so a category without movies
                    // keeps it too.
                    if (category.ExtraNames == null) category.ExtraNames = new List<string>();

                    if (category.ExtraNames.All(a => a != extraName))
                    {
                        category.ExtraNames.Add(extraName);

                        Update(contributor);
                    }
                }
            }
        }

        public void RemoveExtraNameFromeCategory(string contributorName, string categoryName, string extraName)
        {
            var contributor = GetProvider(contributorName);

            if (contributor != null)
            {
                var category =
                    contributor.Categories.SingleOrDefault(a => a.Name.ToLower() == categoryName.ToLower());

                if (category != null && category.ExtraNames != null)
                {
                    // Rebuilds the list without every copy of extraName and saves even when
                    // nothing was removed.
                    category.ExtraNames = category.ExtraNames.Where(a => a != extraName).ToList();

                    Update(contributor);
                }
            }
        }

        public string GetTagsByProviders()
        {
            // Names are lowercased, deduplicated and joined by commas, e.g. "action,drame"; no
            // categories give an empty string.
            return string.Join(",", GetCollectionQuery().SelectMany(a => a.Categories)
                .Select(a => a.Name.ToLower()).DistinctBy(s => s));
        }
    }
}
