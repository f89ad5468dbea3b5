/*
 * Classifies a sentence as an excellent, just-good or bad movie opinion by matching it against
 * regular-expression patterns read from three text files. The files sit in the folder named by the
 * critics-phrases-location app setting. They are read once, when Instance is first used, and a
 * missing file gives an empty list. Text after "//" on a line is cut off before the pattern is
 * used.
 */
using Common.SharedObject.Critics;
using Evrifen.Service.Utilities;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Common.FilesMapper
{
    public class FilesOpinionMapper
    {
        /// <summary>
        /// Created on the first read of Instance; the files are not reloaded afterward.
        /// </summary>
        private static FilesOpinionMapper instance;
        private static readonly string Directory = ConfigurationManager.AppSettings["critics-phrases-location"];

        public List<string> ExcellentOpinionExpressions { get; private set; }
        public List<string> JustGoodOpinionExpressions { get; private set; }
        public List<string> BadOpinionExpressions { get; private set; }

        private FilesOpinionMapper()
        {
            ExcellentOpinionExpressions = GetOpinionExpressions("quality-movie-excellent.txt");
            JustGoodOpinionExpressions = GetOpinionExpressions("quality-movie-just-good.txt");
            BadOpinionExpressions = GetOpinionExpressions("quality-movie-bad.txt");
        }
        
        public static FilesOpinionMapper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new FilesOpinionMapper();
                }
                return instance;
            }
        }

        public MovieOpinionEnum GetOpinion(string sentence)
        {
            // The lists are checked in the order excellent, just-good, bad, so a sentence matching
            // patterns in two lists takes the first. Both sentence and pattern are lower-cased, so
            // matching ignores case. For example, the line "chef-d'oeuvre // note" is used as the
            // pattern "chef-d'oeuvre". Regex.IsMatch throws ArgumentException for an invalid
            // pattern.
            if (ExcellentOpinionExpressions.Select(a => a.ToLower()).Any(b => Regex.IsMatch(sentence.ToLower(), b.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim())))
            {
                return MovieOpinionEnum.Excellent;
            }

            if (JustGoodOpinionExpressions.Select(a => a.ToLower()).Any(b => Regex.IsMatch(sentence.ToLower(), b.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim())))
            {
                return MovieOpinionEnum.JustGood;
            }
            if (BadOpinionExpressions.Select(a => a.ToLower()).Any(b => Regex.IsMatch(sentence.ToLower(), b.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim())))
            {
                return MovieOpinionEnum.Bad;
            }
            return MovieOpinionEnum.None;
        }

        private List<string> GetOpinionExpressions(string filename)
        {
            // Path.Combine throws ArgumentNullException if the app setting is missing and
            // Directory is null.
            string path = Path.Combine(Directory, filename);
            if (!File.Exists(path))
            {
                return new List<string>();
            }
            // Encoding.Default is the system ANSI code page on .NET Framework, so the files must
            // be saved in it. Blank and comment-only lines are skipped: an empty pattern matches
            // every sentence.
            return File.ReadAllLines(path, Encoding.Default).Select(a => Utility.RemoveBlankSpace(a.Trim()))
                .Where(a => a.Split(new string[] { "//" }, StringSplitOptions.None)[0].Trim() != string.Empty).ToList();
        }
    }
}
