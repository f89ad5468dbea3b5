// Stand-in for FacebookHttpLib, which no package registry serves; the Graph API can't be reached
// either. A user's profile is read from "{id}.json" (first_name, last_name, profile_pic, as the
// Graph API answers) in the folder named by the app setting "facebook-profiles-directory".
using System.Configuration;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;

namespace FacebookHttpLib
{
    [DataContract]
    public class FacebookProfile
    {
        [DataMember(Name = "first_name")]
        public string FirstName { get; set; }

        [DataMember(Name = "last_name")]
        public string LastName { get; set; }

        [DataMember(Name = "profile_pic")]
        public string ProfilePic { get; set; }
    }

    public class FacebookApiHandler
    {
        /// <summary>
        /// Throws FileNotFoundException for an unknown id.
        /// </summary>
        public FacebookProfile GetFacebookProfile(string senderId)
        {
            var path = Path.Combine(ConfigurationManager.AppSettings["facebook-profiles-directory"], senderId + ".json");
            using (var stream = File.OpenRead(path))
            {
                return (FacebookProfile)new DataContractJsonSerializer(typeof(FacebookProfile)).ReadObject(stream);
            }
        }
    }
}
