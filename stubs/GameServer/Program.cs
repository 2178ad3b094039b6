// Stand-in for the game's server: starts it on the port given as the first argument (default 5080)
// and runs until Ctrl+C.
using System;
using System.Threading;

int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
QuizServer.GameServer server = new QuizServer.GameServer();
server.Start(port);
Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + port + "/ (Ctrl+C to stop)");

ManualResetEventSlim stop = new ManualResetEventSlim();
Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
stop.Wait();
server.Stop();
