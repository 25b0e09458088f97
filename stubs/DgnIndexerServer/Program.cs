// Stand-in for the CAD host maker's index server program: DgnIndexerServer PORT EXTENSIONS LOCALDIR=SHARE...
// (EXTENSIONS ','-separated) serves the index on 127.0.0.1:PORT until Enter is pressed.
using System;
using System.Collections.Generic;

namespace DgnIndexerServer
{
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length < 3)
            {
                Console.Error.WriteLine("usage: DgnIndexerServer PORT EXTENSIONS LOCALDIR=SHARE...");
                return 2;
            }
            var map = new Dictionary<string, string>();
            for (int i = 2; i < args.Length; i++)
            {
                int eq = args[i].LastIndexOf('=');
                map[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
            }
            using (new IndexServer(int.Parse(args[0]), map, args[1].Split(',')))
            {
                Console.WriteLine("Index server on 127.0.0.1:" + args[0] + "; Enter ends it.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
