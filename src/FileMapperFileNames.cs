/*
 * Names the files for three movie quality levels as compile-time string constants.
 */
namespace Common
{
    public class FileMapperFileNames
    {
        public const string MovieExcellent = "quality-movie-excellent.txt";
        public const string MovieJustGood = "quality-movie-just-good.txt";
        public const string MovieBad = "quality-movie-bad.txt";
    }
}
