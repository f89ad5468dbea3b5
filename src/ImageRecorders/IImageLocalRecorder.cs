/*
 * Contract with two path getters, a path creation step and two FTP save methods, one of which
 * takes raw bytes.
 */
namespace Common.ImageRecorders
{
    public interface IImageLocalRecorder
    {
        string GetLocalPathFile(); 
        string GetPublicPathFile();
        void CreateLocalPath();
        void SaveFileByFtpFromRemote();
        void SaveFileByFtp(byte[] filedata);
    }
}
