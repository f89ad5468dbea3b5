namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// Read-only link and name pair. Cinema.Movie returns one built from the film.
    /// </summary>
    public interface IFilmBase
    {
        string Link { get; }
        string Name { get; }
    }
}
