/*
 * Aggregates what is kept about one chat user: a conversation log per messaging provider; profile
 * name, photo and email; liked categories, tags, movies and persons; movie reminders, consulted
 * rooms, navigation queries, contacts and subscriptions. The parameterless constructor fills every
 * nested object except the provider logs, and the provider constructor adds the log for one
 * provider only. Methods that dispatch on a provider type expect that provider's log to exist.
 * Reminder queries compare dates with a time captured once at construction, and SetupAsParent
 * links the liked collections back to this object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;
using Common.SharedObject.Conversations.Contacts;
using Common.SharedObject.Conversations.Subscribtions;
using Common.SharedObject.ESeries;
using Common.SharedObject.Persons;
using Common.Suggestions.Movies.FavoritesActors;
using Evrifen.Service.Utilities;
using MoreLinq;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    [Serializable]
    public class UserConversations : Data, IUserSuggestable
    {
        /// <summary>
        /// Current time converted to the Romance Standard Time zone, taken once when the object is
        /// built and not a data member. Reminder checks compare against this value, not against the
        /// time of the call.
        /// </summary>
        private readonly DateTime _parisTime;

        public UserConversations()
        {
            _parisTime = TimeZoneInfo.ConvertTime(DateTime.Now,TimeZoneInfo.FindSystemTimeZoneById("Romance Standard Time"));
            CategoriesLikedForMovies = new ElementsSystemLiked();
            TagsLikedForMovies = new ElementsSystemLiked();
            Movies = new MoviesSystemLiked();
            Persons = new PersonsSystemLiked();
            MoviesToRemind = new List<UserMovieToRemindModel>();
            Rooms = new List<FavoriteProjectionRoom>();
            NavigateSession = new NavigateSession();
            Email = new EmailEntity();
            Contacts = new UserContactsSystem();
            Subscription = new SubscribtionSystem();
        }
        
        public bool CategoriesLikedIsComplete()
        {
            // Complete once the user has an entry for every category question, or once
            // IterationRevival is exactly 10. A null CategoriesLikedForMovies counts as
            // incomplete.
            return CategoriesLikedForMovies != null && (CategoriesLikedForMovies.Elements.Count == CategoriesQuestions.Instance.Entities.Count || CategoriesLikedForMovies.IterationRevival == 10);
        }

        /// <summary>
        /// Only the log for the given provider is created; the other three stay null. None creates
        /// no log, and a value outside the enum throws ArgumentOutOfRangeException.
        /// </summary>
        public UserConversations(string senderId, ProviderConversationType type)
            :this()
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    FacebookConversations =new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    MicrosoftEmulatorConversations = new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.Skype:
                    SkypeConversations= new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.Test:
                    TestConversations = new ProviderConversations(senderId);
                    break;
                case ProviderConversationType.None:
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }
        }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Photo { get; set; }

        [DataMember]
        public EmailEntity Email { get; set; }

        public bool EmailIsSetup()
        {
            if (Email == null)
                return false;

            // Needs both a non-empty address and the activation flag; EmailIsSent plays no part.
            return Email.Email.IsNullOrEmpty() ==false && Email.EmailIsActivated;
        }

        /// <summary>
        /// Falls back from Name to the value GetUserNameOfEmail derives from the email address. It
        /// returns an empty string only when Email itself is null.
        /// </summary>
        public override string GetName()
        {
            if (!Name.IsNullOrEmpty())
                return Name;

            if (Email != null)
                return Email.Email.GetUserNameOfEmail();

            return string.Empty;
        }

        [DataMember]
        public UserContactsSystem Contacts { get; set; }

        [DataMember]
        public SubscribtionSystem Subscription { get; set; }

        /// <summary>
        /// Providers are checked in the order Facebook, Skype, emulator, then test; null when none
        /// has a conversation.
        /// </summary>
        public string GetSenderId()
        {
            if (FacebookConversations != null)
            {
                return FacebookConversations.SenderId;
            }

            if (SkypeConversations != null)
            {
                return SkypeConversations.SenderId;
            }

            if (MicrosoftEmulatorConversations != null)
            {
                return MicrosoftEmulatorConversations.SenderId;
            }

            return TestConversations?.SenderId;

        }

        [DataMember]
        public ProviderConversations MicrosoftEmulatorConversations { get; set; }

        [DataMember]
        public ProviderConversations FacebookConversations { get; set; }

        [DataMember]
        public ProviderConversations SkypeConversations { get; set; }

        [DataMember]
        public ProviderConversations TestConversations { get; set; }

        [DataMember]
        public Person CurrentConsultedPerson { get; set; }

        [DataMember]
        public Cinema CurrentConsultedCinema { get; set; }

        [DataMember]
        public Series CurrentConsultedSeries { get; set; }
        
        [DataMember]
        public UserLocation UserLocation { get; set; }

        [DataMember]
        public MoviesSystemLiked Movies { get; set; }

        [DataMember]
        public PersonsSystemLiked Persons { get; set; }

        [DataMember]
        public ElementsSystemLiked CategoriesLikedForMovies { get; set; }

        [DataMember]
        public ElementsSystemLiked TagsLikedForMovies { get; set; }

        [DataMember]
        public List<UserMovieToRemindModel> MoviesToRemind { get; set; }

        [DataMember]
        public List<FavoriteProjectionRoom> Rooms { get; set; }

        /// <summary>
        /// Room names act as unique keys. An unknown non-empty name is added with a count of 1; a
        /// known one has its count raised by one and its favorite flag set if requested. The flag
        /// is never cleared here, so AddRoom("A", true) followed by AddRoom("A") leaves A a
        /// favorite with count 2.
        /// </summary>
        public void AddRoom(string roomName, bool isFavorite=false)
        {
            if(roomName.IsNullOrEmpty())
                return;

            if(Rooms==null)
                Rooms = new List<FavoriteProjectionRoom>();

            if (Rooms.All(a => a.Name != roomName))
            {
                Rooms.Add(new FavoriteProjectionRoom()
                {
                    Name = roomName,
                    ConsultedCount=1,
                    IsFavorite = isFavorite
                });

                return;
            }

            // SingleOrDefault relies on the name uniqueness kept above; two rooms with the same
            // name would make it throw InvalidOperationException.
            var room = Rooms.SingleOrDefault(a => a.Name == roomName);

            if (room == null)
                return;

            if(isFavorite)
                room.IsFavorite = true;

            room.ConsultedCount++;
        }

        /// <summary>
        /// Only clears the flag; the consultation count and the room itself stay.
        /// </summary>
        public void UnSetFavoriteRoom(string roomName)
        {
            if (roomName.IsNullOrEmpty())
                return;

            var room = Rooms.SingleOrDefault(a => a.Name == roomName);

            if (room == null)
                return;

            room.IsFavorite = false;
        }

        /// <summary>
        /// Returns every room, favorites first, each group ordered by descending ConsultedCount.
        /// Example: A favorite with 2, B with 5 and C favorite with 7 gives C, A, B. ExceptBy
        /// matches by name, so no room appears twice.
        /// </summary>
        public List<FavoriteProjectionRoom> GetFavoriteRooms()
        {
            if (!Rooms.Any())
                return new List<FavoriteProjectionRoom>();

            var favorites = Rooms.OrderByDescending(a => a.ConsultedCount).Where(a => a.IsFavorite).ToList();

            if(!favorites.Any())
                return Rooms.OrderByDescending(a => a.ConsultedCount).ToList();

            return  favorites.Union(Rooms.OrderByDescending(a => a.ConsultedCount).ExceptBy(favorites, a => a.Name)).ToList();
        }

        [DataMember]
        public string LastRequestBeForeShareLocation { get; set; }

        [DataMember]
        public ProjectingRoom TrackedSeance { get; set; }

        [DataMember]
        public NavigateSession NavigateSession { get; set; }


        /// <summary>
        /// Appends to the matching provider's log, which must already exist; None and any unlisted
        /// value do nothing.
        /// </summary>
        public void AddConversation(ProviderConversationType type, ConversationItem conversation)
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    FacebookConversations.Add(conversation);
                    break;
                case ProviderConversationType.MicrosoftEmulator:
                    MicrosoftEmulatorConversations.Add(conversation);
                    break;
                case ProviderConversationType.Skype:
                    SkypeConversations.Add(conversation);
                    break;
                case ProviderConversationType.Test:
                    TestConversations.Add(conversation);
                    break;
                case ProviderConversationType.None:
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Checks Facebook, then the emulator, whereas GetSenderId checks Skype before the
        /// emulator. When neither of the first two exists it returns Skype, even if only the Test
        /// log exists or none does.
        /// </summary>
        public ProviderConversationType GetSenderType()
        {
            if (FacebookConversations != null)
            {
                return ProviderConversationType.Facebook;
            }

            if (MicrosoftEmulatorConversations != null)
            {
                return ProviderConversationType.MicrosoftEmulator;
            }
            return ProviderConversationType.Skype;
        }

        /// <summary>
        /// None and unlisted values give null; the listed providers need their log to exist.
        /// </summary>
        public List<ConversationItem> GetConversations(ProviderConversationType type)
        {
            switch (type)
            {
                case ProviderConversationType.Facebook:
                    return FacebookConversations.Conversations;
                case ProviderConversationType.MicrosoftEmulator:
                    return MicrosoftEmulatorConversations.Conversations;
                case ProviderConversationType.Skype:
                    return SkypeConversations.Conversations;
                case ProviderConversationType.Test:
                    return TestConversations.Conversations;
                default:
                    return null;
            }
        }

        //-1 <=> all
        public IEnumerable<string> GetTagsNames(int degree = -1)
        {
            var element = CategoriesLikedForMovies != null && CategoriesLikedForMovies.Elements.Any() ?

                CategoriesLikedForMovies.Elements.Where(a => a.Degree >= degree).Select(a => a.Name) : new List<string>();

            var tag =TagsLikedForMovies != null && TagsLikedForMovies.Elements.Any()?
                TagsLikedForMovies.Elements.Where(a => a.Degree >= degree).Select(a => a.Name) : new List<string>();
          
            // Union drops names present in both sources and is evaluated lazily, so the liked
            // collections are read only when the result is enumerated. Example: categories Drama 2
            // and Comedy 0, tags Drama 3, degree 1 gives just Drama.
            return element.Union(tag);
        }
        
        /// <summary>
        /// Picks the most recently updated reminder still in ReadyToActivate or Activated state, or
        /// null if there is none. A null reminder list is replaced with an empty one first.
        /// </summary>
        public UserMovieToRemindModel GetCurrentMovieToSetUpRemind()
        {
            if (MoviesToRemind==null)
                MoviesToRemind = new List<UserMovieToRemindModel>();

            return MoviesToRemind.OrderByDescending(a => a.UpdateDate).FirstOrDefault(a => a.ToRemind());
        }

        public void ResetStatusToReadyActivate()
        {
            // Moves every Activated reminder back to ReadyToActivate, which also refreshes each
            // one's UpdateDate.
            MoviesToRemind.Where(a => a.IsActivated()).ForEach(movie => movie.SetReadyToActivate());
        }

        public List<UserMovieToRemindModel> GetMoviesReadyToSuggest()
        {
            // Due reminders are those with a watch time earlier than the construction-time clock
            // and status ReadyToRemind. HasMovieToSuggested repeats this predicate, so both must
            // change together.
            return MoviesToRemind.Where(a => a.Date < _parisTime && a.IsReadyToRemind()).ToList();
        }

        public void SuggestMovies()
        {
           // The list is built before any status changes, so marking items Suggested cannot
           // disturb the iteration.
           GetMoviesReadyToSuggest().ForEach(item => item.SetSuggested());
        }

        public bool HasMovieToSuggested()
        {
            return MoviesToRemind.Any(a => a.Date < _parisTime && a.IsReadyToRemind());
        }

        public bool HasCartegoriesLiked()
        {
            return  CategoriesLikedForMovies != null && CategoriesLikedForMovies.Elements.Any();
        }

        public bool HasTagsLiked()
        {
            return TagsLikedForMovies != null && TagsLikedForMovies.Elements.Any();
        }

        /// <summary>
        /// Sets the Parent back reference on the category, tag and movie collections, skipping null
        /// ones; Persons is not linked. Passing null is how UnSetUpAsParent removes the links.
        /// </summary>
        private void SetupAsParent(UserConversations user)
        {
            if (CategoriesLikedForMovies != null)
                CategoriesLikedForMovies.Parent = user;
            if (TagsLikedForMovies != null)
                TagsLikedForMovies.Parent = user;
            if (Movies != null)
                Movies.Parent = user;
        }

        public void SetupAsParent()
        {
            SetupAsParent(this);
        }

        public void UnSetUpAsParent()
        {
            SetupAsParent(null);
        }

        public bool HasMovies()
        {
            return Movies != null && Movies.Elements.Any();
        }

        public string GetLastMovieLink()
        {
            // Takes the last liked movie in list order; returns an empty string when there is
            // none.
            var movie = Movies.Elements.LastOrDefault();

            return movie == null ? string.Empty : movie.Movie.Link;
        }

        public bool AreadySuggested(string link)
        {
            // Matches by exact link string among all liked movies.
            return Movies.Elements.Any(a => a.Movie.Link == link);
        }

        public IElementsSystemLiked GetTagsLiked()
        {
            return TagsLikedForMovies;
        }

        public IElementsSystemLiked GetCategoriesLiked()
        {
            return CategoriesLikedForMovies;
        }

        public IList<IMovieLikable> GetMovies(ElementLikedMovieType type)
        {
            // Matches Pattern against the enum member's name as a string. The as cast yields null
            // for any element that does not implement IMovieLikable.
            return Movies.Elements.Where(a => a.Pattern == type.ToString()).Select(a => a as IMovieLikable).ToList();
        }

        public IList<IMovieLikable> GetMovies()
        {
            return Movies.Elements.Select(a => a as IMovieLikable).ToList();
        }

        public IEnumerable<IActorLiked> GetFavoritesActors()
        {
            // Runs the actor factory over every liked movie.
            return GetFavoritesActors(GetMovies().ToList());
        }

        public IEnumerable<IActorWithMovieLiked> GetFavoritesActorsWithMovies(List<IMovieLikable> movies)
        {
            return GetFavoritesActors(movies);
        }

        public IEnumerable<IActorWithMovieLiked> GetFavoritesActorsWithMovies(IMovieLikable movie)
        {
            return GetFavoritesActorsWithMovies(new List<IMovieLikable> { movie });
        }

        /// <summary>
        /// Build runs before OutPutRoles is read. A new factory is made on each call, so nothing is
        /// cached between calls.
        /// </summary>
        public IEnumerable<IActorWithMovieLiked> GetFavoritesActors(List<IMovieLikable> movies)
        {
            var factory = new FavoritesActorsFactory(movies);
            factory.Build();
            return factory.OutPutRoles;
        }

        public bool AskedAddress()
        {
            if (UserLocation != null)
            {
                // Compares against the local clock, not the zone-converted time. A location stored
                // 20 minutes ago gives true; one stored 30 or more minutes ago gives false.
                return (DateTime.Now - UserLocation.Date).TotalMinutes < 30;
            }

            return false;
        }

        /// <summary>
        /// Matching is a case-sensitive substring test on lowercased text, so the term must already
        /// be lowercase. Without a Name, the email address is searched. Otherwise only the first
        /// two space-separated words count, so "lee" matches "Ann Lee" but not "Ann Kay Lee".
        /// </summary>
        public bool HasThisName(string term)
            {
                if (Name.IsNullOrEmpty() )
                    return Email?.Email != null && Email.Email.ToLower().Contains(term) ;
           

                var names = Name.ToLower().Split(' ');

                if (names[0].Contains(term))
                {
                    return true;
                }

                return names.Length > 1 && names[1].Contains(term);    
            }

        public override string GetImage()
        {
            return Photo;
        }

        public string GetEmail()
        {
            return Email == null ? string.Empty : Email.Email;
        }

        public override string ToString()
        {
            return $"{Id} - {Name}";
        }
    }
}
