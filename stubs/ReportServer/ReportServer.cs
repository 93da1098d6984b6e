// Stand-in for the report server that the Pro edition connects to (settings ServerName and
// PortNum): a TCP listener on this machine that prints each line it receives.
// Usage: mono ReportServer.exe [port]   (default 8000)
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ReportServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, args.Length > 0 ? int.Parse(args[0]) : 8000);
            listener.Start();
            Serve(listener, Console.Out);
        }

        // Accepts clients until the listener stops, printing each line a client sends.
        public static void Serve(TcpListener listener, TextWriter output)
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                Thread t = new Thread(() =>
                {
                    using (StreamReader reader = new StreamReader(client.GetStream()))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                            lock (output) { output.WriteLine(line); output.Flush(); }
                    }
                    client.Close();
                });
                t.IsBackground = true;
                t.Start();
            }
        }
    }
}
