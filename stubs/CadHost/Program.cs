// Stand-in for the CAD host program: starts the managed layer, shows the main window and reads key-ins
// from the key-in box and from standard input (one a line) until "exit".
using System;
using System.Threading;
using System.Windows.Forms;

namespace CadHost
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            Module1.MessageWritten += message => Console.WriteLine(message);
            Host.Start();
            ComHooks.Join();

            Application.EnableVisualStyles();
            HostWindow window = new HostWindow();
            window.Shown += (s, e) => StartReadingStandardInput(window);
            foreach (string keyin in args)
                window.Shown += (s, e) => Host.Keyin(keyin);
            Application.Run(window);
            return 0;
        }

        static void StartReadingStandardInput(HostWindow window)
        {
            Thread reader = new Thread(() =>
            {
                string line;
                while (null != (line = Console.In.ReadLine()))
                {
                    string keyin = line;
                    try
                    {
                        window.BeginInvoke(new Action(() => Host.Keyin(keyin)));
                    }
                    catch (ObjectDisposedException)
                    {
                        return;
                    }
                    catch (InvalidOperationException)
                    {
                        return;
                    }
                }
            });
            reader.IsBackground = true;
            reader.Start();
        }
    }
}
