// Stand-in for the game's server (balancer, gate, match rooms, HTTP rank pages) on 127.0.0.1.
using System;

namespace GameServer
{
    /// <summary>
    /// Starts the server: GameServer [balancerPort [gatePort [httpPort]]] (defaults 9000 9001 80).
    /// Console commands: "drop" closes every client's link, "end" ends the running matches now,
    /// "quit" stops.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            int[] ports = { 9000, 9001, 80 };
            for (int i = 0; i < Math.Min(args.Length, ports.Length); i++)
            {
                ports[i] = int.Parse(args[i]);
            }
            Server server = Server.Start(ports[0], ports[1], ports[2]);
            string line;
            while ((line = Console.ReadLine()) != "quit")
            {
                if (line == null)
                {
                    // No console (input closed): serve until the process is ended.
                    System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
                }
                else if (line.Trim() == "drop")
                {
                    server.DropClients();
                    Console.WriteLine("[server] dropped every client link");
                }
                else if (line.Trim() == "end")
                {
                    server.EndMatches();
                }
                else if (line.Trim().Length > 0)
                {
                    Console.WriteLine("[server] commands: drop, end, quit");
                }
            }
            server.Stop();
        }
    }
}
