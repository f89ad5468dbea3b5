/*
 * Builds the storage paths for a person's profile photo under Persons/<id>/Profiles, naming the
 * file after the person's id. The extension is taken from the remote file address, so the local,
 * public and FTP paths all keep the source image's type.
 */
using System.Configuration;
using System.IO;
using Common.SharedObject.Persons;

namespace Common.ImageRecorders
{
    public class ProfilePhotoImageLocalRecorder : ImageLocalRecorder
    {
        private readonly Person _person;

        public ProfilePhotoImageLocalRecorder(Person person, string remoteFile) : base(remoteFile)
        {
            _person = person;
        }

        public override string GetLocalPathFile()
        {
            return $"{ConfigurationManager.AppSettings["images-local-location"]}\\Persons\\{_person.Id}\\Profiles\\{_person.Id}{GetExtension()}";
        }

        public override string GetPublicPathFile()
        {
            return $"{ConfigurationManager.AppSettings["images-public-location"]}/Persons/{_person.Id}/Profiles/{_person.Id}{GetExtension()}";
        }

        protected override string GetExtension()
        {
            // For a remote file ending in photo.jpg this returns .jpg, which makes the file name
            // <id>.jpg in every path.
            return Path.GetExtension(RemoteFile);
        }

        public override string GetFtpDirectoryPath()
        {
            return $"{ConfigurationManager.AppSettings["ftp-host"]}/Persons/{_person.Id}/Profiles";
        }

        public override string GetFtpFilePath()
        {
            return $"{GetFtpDirectoryPath()}/{_person.Id}{GetExtension()}";
        }
    }
}
