// Stand-in for the ad server that AdManager.FetchAds downloads the ad list from. The program
// reaches it as an HTTP proxy (http_proxy, or <defaultProxy> in a config file), so a request names
// the whole URL. It serves th/Client.xml, beside this program, at /th/Client.xml and answers 404 to
// anything else. It listens on 127.0.0.1 only, on the port given as its argument.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace AdServer
{
    public class Program
    {
        public static void Main(string[] args)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
            listener.Start();
            Console.WriteLine("Listening on " + listener.LocalEndpoint);
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "th", "Client.xml");
            while (true)
            {
                using (TcpClient client = listener.AcceptTcpClient())
                using (NetworkStream stream = client.GetStream())
                {
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string[] request = (reader.ReadLine() ?? "").Split(' ');
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string target = request.Length > 1 ? request[1] : "";
                    bool found = (target.Contains("://") ? new Uri(target).AbsolutePath : target) == "/th/Client.xml";
                    byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("Not Found");
                    byte[] head = Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Type: text/xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                    stream.Write(head, 0, head.Length);
                    stream.Write(body, 0, body.Length);
                }
            }
        }
    }
}
