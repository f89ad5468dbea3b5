/*
 * Builds the storage paths for a seance image from a MovieSeanceImageRequest, and is built without
 * a remote file. Every path nests movie, date, room and format folders, then uses the time as a
 * .png file name.
 */
using System.Configuration;
using Common.SharedObject.Persons;

namespace Common.ImageRecorders
{
    public class MovieSeanceImageLocalRecorder : ImageLocalRecorder
    {
        private readonly MovieSeanceImageRequest _request;

        public MovieSeanceImageLocalRecorder(MovieSeanceImageRequest request)
        {
            _request = request;
        }

        protected override string GetExtension()
        {
            return ".png";
        }

        public override string GetLocalPathFile()
        {
            // Example: movie 42, room Room_1, format 3D and time 20_30 end in
            // ...\Movies\42\Seances\<date>\Room_1\3D\20_30.png; the parts arrive already
            // normalised by the request.
            return $"{ConfigurationManager.AppSettings["images-local-location"]}\\Movies\\{_request.MovieId}\\Seances\\{_request.Date}\\{_request.Room}\\{_request.Format}\\{_request.Time}.png";
        }

        public override string GetPublicPathFile()
        {
            return $"{ConfigurationManager.AppSettings["images-public-location"]}/Movies/{_request.MovieId}/Seances/{_request.Date}/{_request.Room}/{_request.Format}/{_request.Time}.png";
        }

        public override string GetFtpDirectoryPath()
        {
            return $"{ConfigurationManager.AppSettings["ftp-host"]}/Movies/{_request.MovieId}/Seances/{_request.Date}/{_request.Room}/{_request.Format}";
        }

        public override string GetFtpFilePath()
        {
            // Built on GetFtpDirectoryPath so the file sits in the directory that the base class
            // creates before uploading.
            return $"{GetFtpDirectoryPath()}/{_request.Time}.png";
        }
    }
}
