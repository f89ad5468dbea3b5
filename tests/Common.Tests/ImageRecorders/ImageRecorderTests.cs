/*
 * Tests the image recorders by uploading through FTP and reading the files back from the FTP
 * server's root folder. It also checks the public URLs built from the same directory layout.
 */
using System;
using System.IO;
using Common.ImageRecorders;
using Common.SharedObject.Persons;
using MongoDB.Bson;
using Xunit;

namespace Common.Tests.ImageRecorders
{
    public class ImageRecorderTests
    {
        /// <summary>
        /// The local folder where the FTP server writes its files. The assertions read the uploads
        /// from it.
        /// </summary>
        private static readonly string FtpRoot = Environment.GetEnvironmentVariable("FTP_ROOT");

        [Fact]
        public void ProfilePhotoIsSavedLocallyAndOnTheFtpServer()
        {
            // Random bytes make sure the compared file comes from this run.
            var bytes = Guid.NewGuid().ToByteArray();
            Directory.CreateDirectory("remote");
            File.WriteAllBytes("remote/photo.jpg", bytes);
            var person = new Person { Id = ObjectId.GenerateNewId().ToString() };
            // The remote source is given as a file URI of a local file.
            var recorder = new ProfilePhotoImageLocalRecorder(person, new Uri(Path.GetFullPath("remote/photo.jpg")).AbsoluteUri);

            recorder.SaveFileToLocal();
            Assert.Equal(bytes, File.ReadAllBytes(recorder.GetLocalPathFile()));

            recorder.SaveFileByFtpFromRemote();
            // Profile photos are stored under Persons/{id}/Profiles/{id}.jpg.
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(FtpRoot, "Persons", person.Id, "Profiles", person.Id + ".jpg")));
            Assert.Equal($"http://127.0.0.1/images/Persons/{person.Id}/Profiles/{person.Id}.jpg", recorder.GetPublicPathFile());
        }

        [Fact]
        public void SeanceImageIsUploadedIntoItsDirectories()
        {
            var movieId = ObjectId.GenerateNewId().ToString();
            var recorder = new MovieSeanceImageLocalRecorder(new MovieSeanceImageRequest(movieId, new DateTime(2026, 12, 24), "Salle 1", "VF", "20:30"));

            recorder.SaveFileByFtp(new byte[] { 1, 2 });
            // The second upload to the same path replaces the first, so only { 3 } remains.
            recorder.SaveFileByFtp(new byte[] { 3 });

            // The date becomes 24_12_2026, and the space in "Salle 1" and the colon in "20:30"
            // become underscores.
            Assert.Equal(new byte[] { 3 }, File.ReadAllBytes(Path.Combine(FtpRoot, "Movies", movieId, "Seances", "24_12_2026", "Salle_1", "VF", "20_30.png")));
            Assert.Equal($"http://127.0.0.1/images/Movies/{movieId}/Seances/24_12_2026/Salle_1/VF/20_30.png", recorder.GetPublicPathFile());
        }
    }
}
