/*
 * Contract exposing one boolean validation check.
 */
namespace Common.SharedObject
{
    public interface IRssParserModel
    {
        bool IsValidated();
    }
}
