// Part of the CAD host stand-in: the host's index search, key-in "index search FILTER [PATH ...]". As the native
// core does, it makes a query builder on a connection to the paths' index server (MS_DGNINDEXER_PORT), passes the
// paths and the harvest filter through the managed layer's query builder glue (Module1.StartupAndIndexQueries), runs the class and
// criteria that gives through the server's EC query helper, and writes the files found to the message list.
using System;
using Bentley.DgnIndexer;
using Bentley.EC.Persistence;
using Bentley.EC.Persistence.Query;
using Bentley.ECObjects.Instance;
using Bentley.ECObjects.Schema;
using Bentley.Ustn;

namespace CadHost
{
    public static unsafe class IndexSearch
    {
        static readonly char[] s_blanks = new char[] { ' ', '\t' };

        /// <summary>
        /// Runs "index search FILTER [PATH ...]": FILTER a harvest filter expression (e.g. FILE, Model:Sheet,
        /// View:Plan(Discipline:Arch, Purpose)), each PATH a folder or file on a share of the index server
        /// (\\SERVER\SHARE\..., the server of the first one is asked; this machine with none). False for any other key-in.
        /// </summary>
        public static bool Keyin(string keyin)
        {
            string[] words = keyin.Split(s_blanks, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 3 || "index" != words[0].ToLowerInvariant() || "search" != words[1].ToLowerInvariant())
                return false;
            // the filter is the first word, or runs to the end of its argument list
            string rest = words[2];
            int end = rest.IndexOfAny(s_blanks);
            int open = rest.IndexOf('(');
            if (open >= 0 && (end < 0 || open < end) && rest.IndexOf(')') > open)
                end = rest.IndexOf(')') + 1;
            string filter = end < 0 ? rest : rest.Substring(0, end);
            string[] paths = end < 0 ? new string[0] : rest.Substring(end).Split(s_blanks, StringSplitOptions.RemoveEmptyEntries);

            string server = paths.Length > 0 && paths[0].StartsWith(@"\\") ? paths[0].Substring(2).Split('\\', '/')[0] : "localhost";
            ECQueryHelper helper = MstnInteropQueryHandler.GetInstance().GetConnection(server);
            if (null == helper)
            {
                Module1.WriteMessage("Index search: no index server on " + server);
                return true;
            }
            MSIndexQueryBuilder* builder = Module1.NewIndexQueryBuilder(helper);
            try
            {
                Module1.ResetQueryBuilder(builder);
                foreach (string path in paths)
                    fixed (char* pathText = path)
                        Module1.AddQueryPath(builder, pathText);
                int status;
                fixed (char* filterText = filter)
                    status = Module1.SetQueryFilter(builder, filterText);
                if (0 != status)
                {
                    Module1.WriteMessage("Index search: filter " + filter + " refused (status " + status + ")");
                    return true;
                }
                string className = Module1.GetQueryClassName(builder);
                if (null == className)
                {
                    Module1.WriteMessage("Index search: the index has no class for " + filter);
                    return true;
                }
                IECClass ecClass = helper.GetSchema()[className];
                string subProp = null;
                string subType = Module1.GetQuerySubTypeValue(builder, className, ref subProp);
                ECQuery query = new ECQuery(ecClass);
                WhereCriteria pathCriteria = Module1.BuildPathCriteria(builder, ecClass["FILEPATH"]);
                if (null != pathCriteria)
                    query.WhereClause.Add(pathCriteria);
                if (null != subProp)
                    query.WhereClause.Add(new PropertyExpression(RelationalOperator.EQ, ecClass[subProp], subType));
                Module1.AddSavedViewCriteria(builder, query.WhereClause, className, subType, ecClass);

                QueryResults results = helper.ExecuteQuery(query);
                foreach (IECInstance instance in results.ElementsInAllPages)
                    Module1.WriteMessage(instance["FILEPATH"].StringValue);
                Module1.WriteMessage("Index search: " + results.Count + " found");
            }
            finally
            {
                Module1.FreeIndexQueryBuilder(builder);
            }
            return true;
        }
    }
}
