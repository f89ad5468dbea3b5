namespace Common.SharedObject.Cinemas
{
    /// <summary>
    /// Single-method contract for reporting a link. Cinema declares that it implements it.
    /// </summary>
    public interface ILinkable
    {
        string GetLink();
    }
}
