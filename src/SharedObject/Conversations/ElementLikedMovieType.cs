/*
 * Five data-contract marks for a movie among a user's liked elements; Archived, declared first, is
 * the default 0.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Conversations
{
    [DataContract]
    public enum ElementLikedMovieType
    {
        [EnumMember]
        Archived,
        [EnumMember]
        NotInterested,
        [EnumMember]
        AlreadySeenAndMyFavorite,
        [EnumMember]
        MustToSee,
        [EnumMember]
        AlreadySeenAndLiked
    }
}
