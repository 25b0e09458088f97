// Part of the CAD host stand-in: the host's reference key-in, "reference attach FILE", which attaches the design
// file FILE to the active model (the native core stand-in keeps the active model's attachments).
using System;

namespace CadHost
{
    public static unsafe class ReferenceKeyins
    {
        /// <summary>Runs "reference attach FILE"; false for any other key-in.</summary>
        public static bool Run(string keyin)
        {
            string[] words = keyin.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 3 || !Is(words[0], "reference") || !Is(words[1], "attach"))
                return false;
            string file = words[2].Trim();
            Module1.AttachReference(file);
            Module1.WriteMessage("Reference attached: " + file);
            return true;
        }

        static bool Is(string word, string keyword)
        {
            return string.Equals(word, keyword, StringComparison.OrdinalIgnoreCase);
        }
    }
}
