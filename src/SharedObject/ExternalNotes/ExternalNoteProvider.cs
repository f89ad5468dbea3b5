/*
 * Display names of the external rating sites; they are the keys ExternalNoteProviderClassified
 * maps to slots.
 */
namespace Common.SharedObject.ExternalNotes
{
	public static class ExternalNoteProvider
	{
		public static string Allocine = "AlloCiné";

		public static string ImDb = "IMDb";

		public static string SensCritique = "SensCritique";

		public static string RottenTomatoes = "Rotten Tomatoes";

		public static string LInternaute = "L'Internaute";
	}
}
