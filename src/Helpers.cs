using System.Linq;

namespace GX103
{
    public static class Helpers
    {
        /// <summary>
        /// Drops every white-space character, so "+49 171 23" becomes "+4917123". A field never
        /// filled in (null) counts as empty.
        /// </summary>
        public static string RemoveWhitespace(string input)
        {
            return new string((input ?? "").Where(c => !char.IsWhiteSpace(c)).ToArray());
        }
    }
}
