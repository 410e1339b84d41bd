// Stand-in for the outside reporting service that 005_Melsario calls: not the maker's code.
// Usage: MelsarioService.exe [port (default 18900)] [state file (default melsario.json beside the
// program)]. Serves http://127.0.0.1:PORT/CommandWebService.asmx (any path) until stopped.
using System;
using System.IO;
using System.Threading;
using Newtonsoft.Json;

namespace MelsarioService
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 18900;
            string file = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "melsario.json");
            var service = new CommandService(JsonConvert.DeserializeObject<State>(File.ReadAllText(file)), port);
            service.Start();
            Console.WriteLine("Melsario stand-in at http://127.0.0.1:{0}/CommandWebService.asmx", port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
