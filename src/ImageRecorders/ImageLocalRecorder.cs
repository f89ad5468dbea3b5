/*
 * Base class that stores a remote image either on local disk or on an FTP server, with subclasses
 * supplying every path. The remote address comes from the constructor, and the local and FTP
 * targets come from the abstract path methods. SaveFileToLocal creates the local directory first
 * and then downloads the file into it. Both FTP methods first create the remote directory using
 * the ftp-user and ftp-password settings, then upload with the same credentials.
 */
using System.Configuration;
using System.IO;
using System.Net;
using Evrifen.Service.Utilities;
using Evrifen.Teamcity.Loggers;
using NLog;

namespace Common.ImageRecorders
{
    public abstract class ImageLocalRecorder: IImageLocalRecorder
    {
        protected static readonly IProviderLogger Logger = new TeamcityLogger(LogManager.GetCurrentClassLogger());
        protected readonly string RemoteFile;

        protected ImageLocalRecorder(string remoteFile)
        {
            RemoteFile = remoteFile;
        }

        protected abstract string GetExtension();
        public abstract string GetLocalPathFile();
        public abstract string GetPublicPathFile();
        public abstract string GetFtpDirectoryPath();
        public abstract string GetFtpFilePath();

        /// <summary>
        /// Leaves RemoteFile null; SaveFileByFtp is the one save method that does not read it.
        /// </summary>
        protected ImageLocalRecorder()
        {
        }

        public void CreateLocalPath()
        {
            var directoryPath = Path.GetDirectoryName(GetLocalPathFile());
            // Path.GetDirectoryName returns null for a root path, so the error is logged and no
            // directory is made.
            if (directoryPath == null)
            {
                Logger.Error("directory cannot be null");
                return;
            }

            var dir = new DirectoryInfo(directoryPath);
            if (!dir.Exists)
            {
                dir.Create();
            }
        }

        public void SaveFileToLocal()
        {
            // The directory must exist before DownloadFile can write into it.
            CreateLocalPath();
            using (var webClient = new WebClient())
                webClient.DownloadFile(RemoteFile,GetLocalPathFile());
        }

        public void SaveFileByFtpFromRemote()
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(),
                ConfigurationManager.AppSettings["ftp-user"],
                ConfigurationManager.AppSettings["ftp-password"], null);

            using (var webClient = new WebClient
            {
                Credentials = new NetworkCredential(
                    ConfigurationManager.AppSettings["ftp-user"],
                    ConfigurationManager.AppSettings["ftp-password"])
            })
            {
                // The whole image is held in memory between the download and the upload.
                byte[] filedata = webClient.DownloadData(RemoteFile);
                webClient.UploadData(GetFtpFilePath(), filedata);
            }
        }
        public void SaveFileByFtp(byte[] filedata)
        {
            FtpTools.MakeFtpDir(GetFtpDirectoryPath(),
                ConfigurationManager.AppSettings["ftp-user"],
                ConfigurationManager.AppSettings["ftp-password"], null);

            using (var webClient = new WebClient
            {
                Credentials = new NetworkCredential(
                    ConfigurationManager.AppSettings["ftp-user"],
                    ConfigurationManager.AppSettings["ftp-password"])
            })
                webClient.UploadData(GetFtpFilePath(), filedata);
        }
    }
}
