/*
 * Data contract enum of session kinds, running from None through movie, contact and theater-outing
 * actions.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Cinemas
{
    [DataContract]
    public enum ElementSessionType
    {
        /// <summary>
        /// None is the zero value, so an unset field of this type reads as None. Keep it first,
        /// otherwise every stored default changes meaning.
        /// </summary>
        [EnumMember]
        None,
        [EnumMember]
        AddMovieToFavorite,
        [EnumMember]
        AddMovieToWatch,
        [EnumMember]
        Actor ,
        [EnumMember]
        Serie,
        [EnumMember]
        Emission,
        [EnumMember]
        Email,
         [EnumMember]
        ShareMovie,
         [EnumMember]
        ViewFavoritesContactMovies,
         [EnumMember]
        ViewMoviesToWatchByContact,
         [EnumMember]
        ProposeMovie,
         [EnumMember]
        InviteContactToWatchMovie,
        [EnumMember]
        SpecificDateToWatchMovieInTheater,
        [EnumMember]
        ChooseMovieAndSpecificDateToWatchInTheater,
        [EnumMember]
        AskAdviceForMovieAtContact,
          [EnumMember]
        ViewContactsNote,
          [EnumMember]
        CommentMovie,
        [EnumMember]
        UserConversationContact,
        [EnumMember]
        ToAdviseMovie,
    }
}
