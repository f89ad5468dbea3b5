/*
 * Models a movie a user has liked, with its roles, a history of status patterns and a pack of
 * local ratings. The rating pack averages its items' degrees into a global note. The movie uses
 * that note to decide whether it has one and to show it as a whole number out of five. Location is
 * a plain latitude and longitude pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject.Conversations
{
    [Serializable]
    [DataContract]
    public class MovieLiked : ElementBaseLiked, IMovieLikable
    {
        public MovieLiked()
        {
            Roles = new List<RoleLiked>();
            StatusHistoricalItems = new List<MovieLikedStatusHistoricalItem>();
            LocalCritics = new MovieLikedEvaluatePack();
            // Both dates start at the same construction time.
            CreateDate = UpdatedDate = DateTime.Now;
        }

        [DataMember]
        public List<MovieLikedStatusHistoricalItem> StatusHistoricalItems { get; set; }

        [DataMember]
        public FilmBase Movie { get; set; }

        /// <summary>
        /// Explicit interface member that exposes the concrete film as IFilmBase.
        /// </summary>
        IFilmBase IMovieLikable.Movie
        {
            get
            {
                return Movie;
            }
        }

        [DataMember]
        public List<RoleLiked> Roles { get; set; }

        [DataMember]
        public MovieLikedEvaluatePack LocalCritics { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; } 

        [DataMember]
        public DateTime UpdatedDate { get; set; }

        public bool IsNoted()
        {
            // Noted means the pack holds a General item, not that the mean is non-zero;
            // HasLocalNote checks the value.
            return LocalCritics != null && LocalCritics.IsNoted();
        }

        public string GetLink()
        {
            return Movie.Link;
        }

        public List<RoleLiked> GetRoles()
        {
            return Roles;
        }

        public void Archive()
        {
            // Archiving only rewrites the pattern string and adds no history item.
            Pattern = ElementLikedMovieType.Archived.ToString();
        }

        public bool HasLocalNote()
        {
            // The tolerance treats a mean within 1e-10 of zero as no note, so an empty or all-zero
            // pack shows nothing.
            return  LocalCritics != null && (Math.Abs(LocalCritics.GetGlobalNote())) > 1e-10;
        }

        public string GetYourNotePresentation()
        {
            if (HasLocalNote())
            {
                // The cast truncates, so a mean of 4.5 shows as 4/5.
                return $"Votre note : {(int)LocalCritics.GetGlobalNote()}/5";
            }
            return string.Empty;
        }
    }

    [DataContract]
    public class MovieLikedStatusHistoricalItem
    {
        public MovieLikedStatusHistoricalItem(string pattern)
        {
            Pattern = pattern;
            Date = DateTime.Now;
        }

        [DataMember]
        public string Pattern { get; set; }

        [DataMember]
        public DateTime Date { get; set; }
    }

    [DataContract]
    public class MovieLikedEvaluatePack
    {
        public MovieLikedEvaluatePack()
        {
            Elements = new List<MovieItemLiked>();
        }

        [DataMember]
        public List<MovieItemLiked> Elements { get; set; } 
      
        [DataMember]
        public EvaluateElementType Type { get; set; }

        public bool IsNoted()
        {
            return Elements.Any(a => a.Type == EvaluateElementType.General);
        }

        public double GetGlobalNote()
        {
            // A null or empty list returns 0 rather than dividing by a zero count.
            if (Elements == null || !Elements.Any())
            {
                return 0;
            }
            // The mean of the degrees: degrees 4 and 5 give 4.5.
            return (double)Elements.Sum(a => a.Degree)/Elements.Count;
        }
    }

    [DataContract]
    public class MovieItemLiked : ElementBaseLiked
    {
        [DataMember]
        public EvaluateElementType Type { get; set; }
    }

    [Serializable]
    [DataContract]
    public class Location
    {
        [DataMember]
        public double Lat { get; set; }

        [DataMember]
        public double Lng { get; set; }
    }
}
