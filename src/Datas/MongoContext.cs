/*
 * Gives the whole process one entry point to the MongoDB database. On first access, the singleton
 * reads the connection string and database name from the app settings. Each property then builds,
 * on its first read, a collection factory bound to that database and a fixed collection name, and
 * caches it so later reads return the same factory. All factories share the one Db, so they share
 * its client and connection settings.
 */
using System.Configuration;
using Common.CineData;
using Common.CineData.CollectionFactory;
using Common.Data.CollectionFactory;
using Common.Data.CollectionFactory.Questions;
using Common.Datas.CollectionFactories;
using Common.Datas.CollectionFactories.Cinemas;
using Common.Datas.CollectionFactories.Persons;
using MongoDB.Driver;

namespace Common.Datas
{
    public class MongoContext
    {
        /// <summary>
        /// Set by Instance on first access and reused by every later access.
        /// </summary>
        private static MongoContext _instance;
        private CategoryResumCollectionFactory _categoryResumFactory;
        private SeriesCollectionFactory _seriesFactory;

        private CinemaCollectionFactory _cinemaFactory;
        private PersonCollectionFactory _personFactory;
        private PersonBaseCollectionFactory _personBaseFactory;
        private UserConversationsCollectionFactory _userConversationFactory;
        private CommentatorCollectionFactory _commentatorCollectionFactory;
        private ContributionMoviesProviderCollectionFactory _contributionMoviesProviderCollectionFactory;
        private QuestionsCollectionFactory _questionTagMoviesCollectionFactory;
        private TrailerCollectionFactory _trailerCollectionFactory;
        private NewsCollectionFactory _newsCollectionFactory;
        private MoviesToSuggestCollectionFactory _moviesToSuggest;
        private ProjectedMovieCollectionFactory _projectedMovies;
        private ProjectingRoomCollection _projectionRoom;

        /// <summary>
        /// Handed to every factory the properties create.
        /// </summary>
        private MongoDatabaseBase Db { get; set; }

        private MongoContext(string name)
        {
            // Both app setting keys must be present; the client is built from the URL the
            // connection-string key holds.
            MongoClient client = new MongoClient(MongoClientSettings.FromUrl(new MongoUrl(ConfigurationManager.AppSettings["mongodb-database-connection-string"])));
            // The as-cast leaves Db null if the returned database is not a MongoDatabaseBase, and
            // every factory then fails when it uses it.
            Db = client.GetDatabase(ConfigurationManager.AppSettings["mongodb-database-db"]) as MongoDatabaseBase;
        }

        /// <summary>
        /// The instance, and with it the database connection, is created on the first read of this
        /// property.
        /// </summary>
        public static MongoContext Instance => _instance ?? (_instance = new MongoContext(null));

        /// <summary>
        /// Each property follows the same pattern: return the cached factory if one exists,
        /// otherwise create it for its collection name and store it.
        /// </summary>
        public CategoryResumCollectionFactory CategoryResumFactory => _categoryResumFactory ?? (_categoryResumFactory = new CategoryResumCollectionFactory(Db, "CategoriesResum"));
        public SeriesCollectionFactory SeriesFactory => _seriesFactory ?? (_seriesFactory = new SeriesCollectionFactory(Db, "Series"));

        public CinemaCollectionFactory CinemaFactory => _cinemaFactory ?? (_cinemaFactory = new CinemaCollectionFactory(Db, "Cinema"));
        /// <summary>
        /// PersonFactory and PersonBaseFactory both use the "Person" collection, so they read and
        /// write the same documents through different types.
        /// </summary>
        public PersonCollectionFactory PersonFactory => _personFactory ?? (_personFactory = new PersonCollectionFactory(Db, "Person"));
        public PersonBaseCollectionFactory PersonBaseFactory => _personBaseFactory ?? (_personBaseFactory = new PersonBaseCollectionFactory(Db, "Person"));
        public UserConversationsCollectionFactory UserConversationFactory => _userConversationFactory ?? (_userConversationFactory = new UserConversationsCollectionFactory(Db, "UserConversations"));
        public CommentatorCollectionFactory CommentatorCollectionFactory => _commentatorCollectionFactory ?? (_commentatorCollectionFactory = new CommentatorCollectionFactory(Db, "Commentators"));
        public ContributionMoviesProviderCollectionFactory ContributionMoviesProviderCollectionFactory => _contributionMoviesProviderCollectionFactory ?? (_contributionMoviesProviderCollectionFactory = new ContributionMoviesProviderCollectionFactory(Db, "ContributionMoviesProvider"));
        public QuestionsCollectionFactory QuestionTagMoviesCollectionFactory => _questionTagMoviesCollectionFactory ?? (_questionTagMoviesCollectionFactory = new QuestionsCollectionFactory(Db, "QuestionOnTagMovies"));
        public TrailerCollectionFactory TrailerCollectionFactory => _trailerCollectionFactory ?? (_trailerCollectionFactory = new TrailerCollectionFactory(Db, "Trailers"));
        public NewsCollectionFactory NewsCollectionFactory => _newsCollectionFactory ?? (_newsCollectionFactory = new NewsCollectionFactory(Db, "News"));
        public MoviesToSuggestCollectionFactory MoviesToSuggest => _moviesToSuggest ?? (_moviesToSuggest = new MoviesToSuggestCollectionFactory(Db, "MoviesToSuggest"));
        public ProjectedMovieCollectionFactory ProjectedMovies => _projectedMovies ?? (_projectedMovies = new ProjectedMovieCollectionFactory(Db, "ProjectedMovies"));
        public ProjectingRoomCollection ProjectionRoom => _projectionRoom ?? (_projectionRoom = new ProjectingRoomCollection(Db, "ProjectionRooms"));
    }
}
