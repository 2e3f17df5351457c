// The host program: runs the game on the engine stand-in and takes commands from standard input.
using System;
using System.IO;
using System.Text;

namespace Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spider-solitaire");
            int? seed = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--data") data = args[++i];
                else if (args[i] == "--seed") seed = int.Parse(args[++i]);
            }
            Directory.CreateDirectory(data);
            Console.OutputEncoding = Encoding.UTF8;

            var session = Session.Start(data, seed);
            Console.WriteLine(session.Screen());
            Console.WriteLine("(type help for the commands)");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                if (line == "") continue;
                if (line == "quit") break;
                Console.WriteLine();
                Console.WriteLine("> " + line);
                Console.WriteLine(session.Run(line));
            }
        }
    }
}
