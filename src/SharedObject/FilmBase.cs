using System;
using System.Runtime.Serialization;
using Common.SharedObject.Cinemas;

namespace Common.SharedObject
{
    /// <summary>
    /// Name and link of a film.
    /// </summary>
    [Serializable]
    [DataContract]
    public class FilmBase : IFilmBase
    {
        [DataMember]
        public string Link { get; set; }

        [DataMember]
        public string Name { get; set; }
    }
}
