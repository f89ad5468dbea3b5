/*
 * Gives typed access to the CategoryResum collection and counts its documents by loading the whole
 * query result into a list and taking its size.
 */
using Common.Datas.CollectionFactories;
using Common.SharedObject.Category;
using MoreLinq;
using MongoDB.Driver;

namespace Common.CineData.CollectionFactory
{
    public class CategoryResumCollectionFactory : CollectionFactory<CategoryResum>
    {
        public CategoryResumCollectionFactory(MongoDatabaseBase db, string collectionName)
            : base(db, collectionName)
        {
        }

        public long GetCategoriesCount()
        {
            return this.GetCollectionQuery().ToList().Count;
        }
    }
}
