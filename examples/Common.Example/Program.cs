// The library's caller in short: it stores movies, a person and a user's first message, then prints
// what that user would see. Usage: dotnet run -- [movie name] [person name]
using Common.Datas;
using Common.ENews;
using Common.Repository;
using Common.Search;
using Common.SharedObject;
using Common.SharedObject.Category;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations;
using Common.SharedObject.ENews;
using Common.SharedObject.PersonBases;
using Common.SharedObject.Persons;

// The first argument names the seeded movie; "Dune" is used when it is absent.
var movieName = args.Length > 0 ? args[0] : "Dune";
// The second argument names the person who acts in every seeded movie; "Zendaya" is used when it
// is absent.
var personName = args.Length > 1 ? args[1] : "Zendaya";
// Every write and read below goes through this one shared context.
var db = MongoContext.Instance;

// Each movie gets a spectator note of 4, one category, one tag, the person as its only actor, and
// a release date daysAgo days before now.
Cinema Movie(string name, string category, string tag, int daysAgo) => new Cinema
{
    Link = "/film/" + name, Name = name, ExtraNames = { name }, ReleaseDate = DateTime.Now.AddDays(-daysAgo), SpectatorNote = 4,
    Categories = { new CategoryBase { Name = category } }, Tags = { tag }, Photo = $"http://127.0.0.1/{name}.jpg",
    Actors = { new Actor { FullName = personName, Link = "/person/" + personName } }
};
// Three of the four movies share "science fiction", and "Tenet" and "Mission: Impossible" share
// the tag "espionnage".
foreach (var movie in new[] { Movie(movieName, "science fiction", "désert", 40), Movie("Tenet", "science fiction", "espionnage", 60),
             Movie("Mission: Impossible", "action", "espionnage", 20), Movie("Premier Contact", "science fiction", "langage", 30) })
    db.CinemaFactory.Add(movie);
db.PersonFactory.AddPerson(new Person { FullName = personName, Link = "/person/" + personName });
// Runs once the movies and the person are stored, before any search below.
RepositoryUpdater.Update();

// Adding the first message is what stores the user; the next line reads that user back.
await db.UserConversationFactory.AddUserConversation("example-user", ProviderConversationType.Test, new ConversationItem { Message = "Bonjour", CreatedDate = DateTime.Now });
var user = db.UserConversationFactory.GetUserWithConversations("example-user", ProviderConversationType.Test);
// Degrees are set by hand: the category "science fiction" gets 3, the tag "espionnage" 5 and
// "désert" 4.
user.CategoriesLikedForMovies.Elements = new List<ElementLiked> { new ElementLiked { Name = "science fiction", Degree = 3 } };
user.TagsLikedForMovies.Elements = new List<ElementLiked> { new ElementLiked { Name = "espionnage", Degree = 5 }, new ElementLiked { Name = "désert", Degree = 4 } };
db.UserConversationFactory.UpdateUserWithConversations(user);

// One search with the movie name and one with the person name, printing each result's name.
foreach (var query in new[] { movieName, personName })
    Console.WriteLine($"Search '{query}': {string.Join(", ", new Searcher(query).Search().GetResults().Select(a => a.GetName()))}");
var suggested = db.CinemaFactory.GetSuggestedMovies(user, DateTime.MinValue, DateTime.MinValue, null, null);
Console.WriteLine($"Suggestions: {string.Join(", ", suggested.Select(a => a.Name))}");

db.NewsCollectionFactory.AddNews(new[] { $"{personName} rejoint un nouveau tournage", "Le retour de l'espionnage au cinéma", "Le box-office de la semaine" }
    .Select(title => new News { Link = "/news/" + title, Title = title, Date = DateTime.Now.AddHours(-2) }).ToList());
// GetNews(0, -1) is the call the tests use to read the stored news list from its start.
var digest = new UserNewsFactory(db.NewsCollectionFactory.GetNews(0, -1), user, db.CinemaFactory.GetItems());
// Text is read only after Compute has run.
digest.Compute();
Console.WriteLine($"News: {digest.Text}");
