// A plain stand-in of the game server: the console program. It listens on 127.0.0.1 (port from
// the first argument, default 9349), prints every request, and reads the operator's commands
// (the extension answers) from standard input. When standard input ends it keeps serving.
//   dotnet run --project stubs/SmartFoxServer [-- port]
using System;
using System.Collections.Generic;
using System.Threading;

namespace SmartFoxServer
{
    public static class Program
    {
        private const string Help =
            "commands:\n" +
            "  str <userId|userName> <text>          extension answer \"str\" with exactly that text, e.g. str 1 logOK\n" +
            "  strroom <roomName> <text>             the same to every user in that room\n" +
            "  xml <userId|userName> key=value ...   extension answer \"xml\": an object of those strings (_cmd included;\n" +
            "                                        key=\"a value with spaces\" works)\n" +
            "  users                                 the logged-in users and their rooms\n" +
            "  rooms                                 the rooms and their users\n" +
            "  help                                  this text\n" +
            "  quit                                  stop the server";

        public static int Main(string[] args)
        {
            int port = 9349;
            if (args.Length > 0 && !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: SmartFoxServer [port]");
                return 2;
            }
            using Server server = new Server(port);
            server.Start();
            Console.WriteLine("SmartFoxServer stand-in listening on 127.0.0.1:" + server.Port + " (type help for the commands)");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!Command(server, line.Trim())) return 0;
            }
            Thread.Sleep(Timeout.Infinite); // no more input: serve until killed
            return 0;
        }

        /// <summary>Runs one operator command; false for quit.</summary>
        private static bool Command(Server server, string line)
        {
            if (line.Length == 0) return true;
            string[] head = line.Split(' ', 3);
            try
            {
                switch (head[0])
                {
                    case "quit": case "exit": return false;
                    case "help": Console.WriteLine(Help); break;
                    case "users": Console.WriteLine(server.DescribeUsers()); break;
                    case "rooms": Console.WriteLine(server.DescribeRooms()); break;
                    case "str":
                        if (head.Length < 3) { Console.WriteLine("usage: str <userId|userName> <text>"); break; }
                        server.SendStr(User(server, head[1]), head[2]);
                        break;
                    case "strroom":
                        if (head.Length < 3) { Console.WriteLine("usage: strroom <roomName> <text>"); break; }
                        server.SendStrToRoom(head[1], head[2]);
                        break;
                    case "xml":
                        if (head.Length < 2) { Console.WriteLine("usage: xml <userId|userName> key=value ..."); break; }
                        server.SendXml(User(server, head[1]), Pairs(head.Length > 2 ? head[2] : string.Empty));
                        break;
                    default: Console.WriteLine("unknown command " + head[0] + " (type help)"); break;
                }
            }
            catch (ArgumentException e)
            {
                Console.WriteLine(e.Message);
            }
            return true;
        }

        private static int User(Server server, string idOrName)
        {
            int id = server.Resolve(idOrName);
            if (id < 0) throw new ArgumentException("no logged-in user " + idOrName + " (type users)");
            return id;
        }

        /// <summary>key=value key="value with spaces" ... as string entries.</summary>
        private static Dictionary<string, object> Pairs(string text)
        {
            Dictionary<string, object> d = new Dictionary<string, object>();
            int i = 0;
            while (i < text.Length)
            {
                while (i < text.Length && text[i] == ' ') i++;
                if (i >= text.Length) break;
                int eq = text.IndexOf('=', i);
                int space = text.IndexOf(' ', i);
                if (eq < 0 || (space >= 0 && space < eq)) throw new ArgumentException("expected key=value at: " + text.Substring(i));
                string key = text.Substring(i, eq - i);
                i = eq + 1;
                string value;
                if (i < text.Length && text[i] == '"')
                {
                    int close = text.IndexOf('"', i + 1);
                    if (close < 0) throw new ArgumentException("missing closing quote after " + key + "=");
                    value = text.Substring(i + 1, close - i - 1);
                    i = close + 1;
                }
                else
                {
                    int end = text.IndexOf(' ', i);
                    if (end < 0) end = text.Length;
                    value = text.Substring(i, end - i);
                    i = end;
                }
                d[key] = value;
            }
            return d;
        }
    }
}
