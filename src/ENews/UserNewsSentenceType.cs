/*
 * Plain enum of three kinds, without the data contract attributes the other enums here carry.
 */
namespace Common.ENews
{
    public enum UserNewsSentenceType
    {
        Movie,
        CinemaActor,
        Tag
    }
}
