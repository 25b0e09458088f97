// Part of the CAD host stand-in: the host's key-ins that change the design file's named groups, design history,
// level line styles and reference attachments (kept by the native core stand-in):
//   group add NAME          the selected elements become members of the named group NAME (made when there is none)
//   history commit NOTE     commits a revision of the active design file's design history (made on the first commit)
//   level style LEVEL STYLE gives the level its line style (a number, or a name of the host's line style list)
//   reference attach FILE   attaches the design file FILE to the active model
using System;
using System.Globalization;

namespace CadHost
{
    public static unsafe class DesignFileKeyins
    {
        /// <summary>Runs one of the key-ins above; false for any other key-in.</summary>
        public static bool Run(string keyin)
        {
            string[] words = keyin.Split(new char[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 3)
                return false;
            string argument = words[2].Trim();
            if (Is(words[0], "reference") && Is(words[1], "attach"))
            {
                Module1.AttachReference(argument);
                Module1.WriteMessage("Reference attached: " + argument);
                return true;
            }
            if (Is(words[0], "group") && Is(words[1], "add"))
            {
                var members = Module1.SelectedElementRefs();
                Bentley.IElementRef* group = Module1.AddToNamedGroup(argument, members);
                Module1.WriteMessage(string.Format("Named group {0} (element ID {1}): {2} element(s) added", argument, Module1.elementRef_getElementId(group), members.Count));
                return true;
            }
            if (Is(words[0], "history") && Is(words[1], "commit"))
            {
                string number = Module1.CommitDesignHistory(Environment.UserName, argument);
                Module1.WriteMessage("Design history: revision " + number + " committed");
                return true;
            }
            if (Is(words[0], "level") && Is(words[1], "style"))
            {
                string[] levelAndStyle = argument.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
                uint level = Module1.mdlLevel_getIdFromName(Module1.mdlModelRef_getActive(), levelAndStyle[0]);
                int style = levelAndStyle.Length < 2 ? -1 : LineStyleNumber(levelAndStyle[1].Trim());
                if (0 == level || style < 0)
                    Module1.WriteMessage("Level or line style not found: " + argument);
                else
                    Module1.mdlLevel_setElementStyle(Module1.mdlModelRef_getActive(), level, style);
                return true;
            }
            return false;
        }

        /// <summary>The number of a line style given by number or by name (-1 when the host's list has no such style).</summary>
        static int LineStyleNumber(string style)
        {
            object[] named = Module1.LineStyles.Find(s => string.Equals((string)s[0], style, StringComparison.OrdinalIgnoreCase));
            int number;
            if (null != named)
                return (int)named[1];
            return int.TryParse(style, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) && null != Module1.LineStyles.Find(s => (int)s[1] == number) ? number : -1;
        }

        static bool Is(string word, string keyword)
        {
            return string.Equals(word, keyword, StringComparison.OrdinalIgnoreCase);
        }
    }
}
