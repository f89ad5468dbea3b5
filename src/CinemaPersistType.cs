/*
 * Four-value enum marked for data contract serialization, so each value crosses a service boundary
 * under its member name.
 */
using System.Runtime.Serialization;

namespace Common
{
    [DataContract]
    public enum CinemaPersistType
    {
        [EnumMember]
        CinemaAll,

        [EnumMember]
        CinemaAlwaysShowing,

        [EnumMember]
        CinemaReleasesOfTheWeek,

        [EnumMember]
        CinemaNext
    }
}
