/*
 * Holds the parts of a seance image path, normalised once in the constructor so they can serve as
 * folder and file names: spaces become underscores, as do apostrophes in rooms and colons in
 * times, and the date becomes dd_MM_yyyy.
 */
using System;

namespace Common.ImageRecorders
{
    public class MovieSeanceImageRequest
    {
        public MovieSeanceImageRequest(string movieId, DateTime date, string room, string format, string time)
        {
            MovieId = movieId;
            Date = date.ToString("dd_MM_yyyy");
            Room = room
                .Replace(" ", "_")
                .Replace("'", "_");
            Format = format.Replace(" ", "_");
            Time = time
                .Replace(" ", "_")
                .Replace(":", "_");
        }

        public string MovieId { get; set; }
        public string Date { get; set; }
        public string Room { get; set; }
        public string Format { get; set; }
        public string Time { get; set; }
    }
}
