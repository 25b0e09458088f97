/*
 * The file list member the session symbols call that the list's file does not hold: adding the files a
 * configuration variable names.
 */
using System;
using System.IO;

namespace Bentley.Internal.MicroStation
{
    public static class FileNameListCfgVariable
    {
        /// <summary>Adds the files the configuration variable names (a ';' list of files and folders; a folder gives
        /// its files, and those of its sub-folders when searchSubfolders is set) that the list does not hold yet.</summary>
        public static void LoadUsingCfgVariable(this FileNameList list, string cfgVariable, bool searchSubfolders)
        {
            string value = System.Environment.GetEnvironmentVariable(cfgVariable.Trim());
            if (String.IsNullOrEmpty(value))
                return;
            foreach (string entry in value.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] files = Directory.Exists(entry) ? Directory.GetFiles(entry, "*", searchSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly) : new string[] { entry };
                foreach (string file in files)
                    if (null == list.FindByName(file))
                        list.Add(new FileName(file));
            }
        }
    }
}
