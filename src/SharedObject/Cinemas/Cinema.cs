/*
 * Film subclass for a cinema release that holds a release date, a seance count and a per-day
 * projection schedule, and derives time-window checks and French presentation text from them.
 * Presentation runs through GetMovieDefaultPresentation. It prefers the classified external-notes
 * text and otherwise builds a sentence from the spectator note, the categories, the first director
 * and the actors. Most date checks compare ReleaseDate with local DateTime.Now, and only
 * IsActuallyProjected first passes the current time through Utility.GetDateTime with a zone id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Common.SharedObject.Category;
using Common.SharedObject.Conversations;
using Common.SharedObject.ExternalNotes;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using MongoDB.Bson.Serialization.Attributes;

namespace Common.SharedObject.Cinemas
{
    [Serializable]
    [DataContract]
    [BsonIgnoreExtraElements]
    public class Cinema : Film, IMovieSuggestable, IMovieLikable, IDeliverElement, ILinkable
    {
        public Cinema()
        {
            this.ProjectingDays = new List<ProjectingDay>();
           
        }

        [DataMember(EmitDefaultValue = true)]
        public DateTime ReleaseDate { get; set; }

        [DataMember(EmitDefaultValue = true)]
        public int  SeanceNumber { get; set; }


        [DataMember(EmitDefaultValue = true)]
        public List<ProjectingDay> ProjectingDays { get; set; }


        public IFilmBase Movie
        {
            // Builds a new link and name pair on every read, so changes made to the returned
            // object don't reach this film.
            get { return new FilmBase() {Link = this.Link, Name = this.Name}; }
        }

        #region private methods

        public override string GetImage()
        {
            // The base type's image is the promotional photo, so it can be an empty string.
            return this.GetPromotionalPhoto();
        }

        #endregion

        #region public methods

        public bool AreadyProjected()
        {
            // True when the release lies more than seven days back, e.g. a release eight days ago
            // gives true and one six days ago gives false.
            return this.ReleaseDate < DateTime.Now.AddDays(-7);
        }

        public bool AlwaysProjected()
        {
            // True for releases within the last two months, and also for any future release date.
            return ReleaseDate > DateTime.Now.AddMonths(- 2);
        }

        public bool HasMinSpectatorNote(int note)
        {
            return this.SpectatorNote >= note;
        }

        public bool HasActor(string link)
        {
            return this.Actors.Any(a => a.Link == link);
        }

        public List<RoleLiked> GetRoles()
        {
            return this.Actors.Select(a => new RoleLiked() {Person = a, Role = a.Role}).ToList();
        }

        public bool IsActuallyProjected()
        {
            // Uses a 40-day window measured against the zone-converted current time, unlike the
            // two checks above, which use local time.
            return this.ReleaseDate > Utility.GetDateTime(DateTime.Now, "Romance Standard Time").AddDays(-40);
        }

        public string GetPromotionalPhoto()
        {
            // Prefers the single Photo, then the image of the first entry in Photos, and otherwise
            // returns an empty string. Photos must not be null.
            if (!Photo.IsNullOrEmpty())
                return this.Photo;
            var photo = this.Photos.FirstOrDefault();
            return photo != null ? photo.Image : string.Empty;
        }

        public bool HasPromotionalPhoto()
        {
            return !this.GetPromotionalPhoto().IsNullOrEmpty();
        }
        #endregion

        #region PreProjection


        public string GetLocalNoteSentence()
        {
            // Returns empty text unless local critics exist and report a global note.
            if (this.LocalCritics == null ||!this.LocalCritics.HasGlobalNote())
                return string.Empty;
            // E.g. a note 4.25 from 12 noters gives "Evrifen : 4.3/5 (12 votants)" with a trailing
            // newline.
            return string.Format("Evrifen : {0:0.#}/5 ({1} votants) \n", this.LocalCritics.GetGlobalNote(),
                this.LocalCritics.GetNotersCount());
        }

        public string GetExternalNoteSentence()
        {
            if (this.ExternalNotes == null || !this.ExternalNotes.Any())
                return string.Empty;
            var sentence = string.Empty;
            // Appends one line per note in the order the classifier returns them, e.g. "SiteA : 4
            // (120 votants)\n".
            ExternalNoteClassifier.GetExternalNotesClassified(this.ExternalNotes)
                .ForEach(
                    note =>
                    {
                        sentence += string.Format("{0} : {1} {2}\n", note.Site, note.Note, this.GetVoterNumberSentence(note));
                    });
            return sentence;
        }

        private string GetVoterNumberSentence(ExternalNote note)
        {
            // A zero count yields empty text, which leaves a trailing space after the note in the
            // line built above.
            if (note.VoterCount != 0)
                return string.Format("({0} votants)", note.VoterCount);
            return string.Empty;
        }

        public string GetMoviePresentationSentence()
        {
            // Each part below carries its own leading newline. A missing part leaves only the
            // spaces of the final format. Directors, Actors and Categories must not be null.
            var firstdirector = this.Directors.FirstOrDefault();
            var director = firstdirector != null ? firstdirector.FullName : string.Empty;
            var directorsentence = !string.IsNullOrEmpty(director)
                ? String.Format("\nFilm de {0}", director)
                : string.Empty;

            // Aggregate without a seed throws on an empty sequence, hence the Any guard before it.
            var actors = this.Actors.Any()
                ? this.Actors.Select(a => a.FullName).Aggregate((a, b) => a + " ; " + b)
                : string.Empty;
            var actorssentence = !string.IsNullOrEmpty(actors) ? string.Format("\nAvec {0}", actors) : string.Empty;

            var categories = this.Categories.Any()
                ? this.Categories.Select(a => a.Name).Aggregate((a, b) => a + " ; " + b)
                : string.Empty;
            var cat = !string.IsNullOrEmpty(categories) ? string.Format("\nGenre : {0} ", categories) : string.Empty;
            return string.Format("{0} {1} {2} {3}",
                this.GetAllocineNoteSentence(), cat, directorsentence, actorssentence);
        }

        private string GetAllocineNoteSentence()
        {
            // Skipped when any external note's site, lowercased, contains the accented site name,
            // because that note already appears elsewhere. Also skipped when the spectator note is
            // zero within a tiny tolerance.
            if ((this.ExternalNotes != null && this.ExternalNotes.Any(a => a.Site.ToLower().Contains("allociné"))) || Math.Abs(this.SpectatorNote) < 0.00000001)
                return string.Empty;
            // Formats with the invariant culture and then swaps the point for a comma, e.g. 3.5
            // gives "AlloCiné : 3,5/5".
            return string.Format("AlloCiné : {0}/5", this.SpectatorNote.ToString(CultureInfo.InvariantCulture).Replace(".", ","));
        }

        public string GetMovieDefaultPresentation()
        {
            // When the external-note text is non-empty, it is built twice: once for the test and
            // once for the result.
            return this.GetExternalNoteSentence().IsNullOrEmpty() ? this.GetMoviePresentationSentence() : this.GetExternalNoteSentence();
        }

        public bool HasExternalNotes()
        {
            return this.ExternalNotes != null && this.ExternalNotes.Any();
        }

        #endregion

        public override string ToString()
        {
            return string.Format("{0}", this.Name);
        }
    }
}
