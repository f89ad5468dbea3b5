using System;
using System.Net;

namespace Evrifen.Service.Utilities
{
    public static class FtpTools
    {
        /// <summary>
        /// Creates each missing level of the directory path, one level a request as FTP needs; a
        /// level that already exists is no error.
        /// </summary>
        public static void MakeFtpDir(string directoryUrl, string user, string password, IWebProxy proxy)
        {
            var uri = new Uri(directoryUrl);
            var path = uri.GetLeftPart(UriPartial.Authority);
            foreach (var level in uri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                path += "/" + level;
                var request = (FtpWebRequest)WebRequest.Create(path);
                request.Method = WebRequestMethods.Ftp.MakeDirectory;
                request.Credentials = new NetworkCredential(user, password);
                request.Proxy = proxy;
                try
                {
                    request.GetResponse().Close();
                }
                catch (WebException e) when ((e.Response as FtpWebResponse)?.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
                {
                    // 550: the level exists already.
                    e.Response.Close();
                }
            }
        }
    }
}
