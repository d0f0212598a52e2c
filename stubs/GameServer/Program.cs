// Stand-in for the game's servers: the console program. By default it listens on the ports the client
// code names, 5170 (center) and 5060 (registration); every port answers every role.
using System;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        private const string Usage = "usage: GameServer [--port N] [--until-stdin-closes]   (env ELDETO_SERVER_PORT, ELDETO_HTTP_PORT, ELDETO_TEST_USER, ELDETO_TEST_PASSWORD, ELDETO_TEST_SCORE, ELDETO_LOG=1)";

        public static int Main(string[] args)
        {
            string portArg = Environment.GetEnvironmentVariable("ELDETO_SERVER_PORT");
            bool untilStdinCloses = false;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--port" && i + 1 < args.Length)
                    portArg = args[++i];
                else if (args[i] == "--until-stdin-closes")
                    untilStdinCloses = true;
                else
                {
                    Console.Error.WriteLine(Usage);
                    return 2;
                }
            }

            int[] ports = { 5170, 5060 };
            string[] roles = { "center", "registration" };
            if (!string.IsNullOrEmpty(portArg))
            {
                int port;
                if (!int.TryParse(portArg, out port) || port < 0 || port > 65535)
                {
                    Console.Error.WriteLine("GameServer: bad port '{0}'", portArg);
                    return 2;
                }
                ports = new[] { port };
                roles = new[] { "all" };
            }

            Server server = new Server();
            for (int i = 0; i < ports.Length; i++)
            {
                try
                {
                    int bound = server.Start(ports[i]);
                    Console.WriteLine("GameServer listening on 127.0.0.1:{0} ({1})", bound, roles[i]);
                }
                catch (SocketException e)
                {
                    Console.Error.WriteLine("GameServer: cannot listen on 127.0.0.1:{0}: {1}", ports[i], e.Message);
                    server.Stop();
                    return 1;
                }
            }

            string httpArg = Environment.GetEnvironmentVariable("ELDETO_HTTP_PORT");
            int httpPort;
            if (!int.TryParse(httpArg, out httpPort))
                httpPort = 8080;
            try
            {
                Console.WriteLine("GameServer serving {0} on http://127.0.0.1:{1}/", Server.WebRoot, server.StartHttp(httpPort));
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("GameServer: cannot serve http on 127.0.0.1:{0}: {1}", httpPort, e.Message);
            }

            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; done.Set(); };
            if (untilStdinCloses)
            {
                new Thread(() =>
                {
                    try { while (Console.In.ReadLine() != null) { } }
                    catch (Exception) { }
                    done.Set();
                }) { IsBackground = true }.Start();
            }
            done.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
