// Starts the stand-in for the vendor's licence server (see Server.cs).
// Arguments: the prefix to listen on (default http://127.0.0.1:5000/) and the newest revision.
using System;
using System.Threading;

namespace LicenseServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5000/";
            int newestRevision = args.Length > 1 ? int.Parse(args[1]) : 0;
            new Server(prefix, newestRevision).Start();
            Console.WriteLine("Listening on " + prefix + ", newest revision " + newestRevision);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
