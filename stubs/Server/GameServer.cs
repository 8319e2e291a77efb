// Stand-in for the game server: over TCP on loopback, plays back the replies a script lists for each request id.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Server
{
    /// <summary>
    /// Script lines (replies.txt says more): "&lt;request id or connect&gt; &lt;reply id&gt; &lt;field&gt;...".
    /// Lines whose first word starts with '/' are the login server's.
    /// </summary>
    public class GameServer
    {
        private readonly Dictionary<string, List<byte[]>> replies = new Dictionary<string, List<byte[]>>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private int port;
        private bool stopped;

        public GameServer(string script, int port = 0)
        {
            this.port = port;
            string[] lines = script.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                try
                {
                    ParseLine(lines[i]);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is IndexOutOfRangeException)
                {
                    throw new FormatException("Reply script line " + (i + 1) + ": " + e.Message, e);
                }
            }
        }

        public static GameServer FromFile(string path, int port = 0)
        {
            return new GameServer(File.ReadAllText(path), port);
        }

        /// <summary>The bound port, once started.</summary>
        public int Port
        {
            get { return port; }
        }

        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            // Port 0 lets the system pick a free port, which is read back here for Port.
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Thread thread = new Thread(Accept);
            thread.IsBackground = true;
            thread.Start();
        }

        /// <summary>Stops listening and closes every connection.</summary>
        public void Stop()
        {
            listener.Stop();
            lock (clients)
            {
                stopped = true;
                foreach (TcpClient c in clients)
                {
                    c.Close();
                }
                clients.Clear();
            }
        }

        private void ParseLine(string line)
        {
            int hash = line.IndexOf('#');
            string[] words = (hash >= 0 ? line.Substring(0, hash) : line).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("/"))
            {
                return;
            }
            // Ids pass through ushort, so "007" and "7" fill one list. Each further line for a key
            // adds another frame, and the frames are sent in script order.
            string key = words[0] == "connect" ? words[0] : ushort.Parse(words[0], CultureInfo.InvariantCulture).ToString();
            MemoryStream frame = new MemoryStream();
            BinaryWriter w = new BinaryWriter(frame);
            // This is a length placeholder, filled in once the frame is built. It counts the bytes
            // after itself, so a reply holding only an id has length 2.
            w.Write((ushort)0);
            w.Write(ushort.Parse(words[1], CultureInfo.InvariantCulture));
            for (int i = 2; i < words.Length; i++)
            {
                string v = words[i].Substring(2);
                switch (words[i].Substring(0, 2))
                {
                    case "b:": w.Write((byte)Parse(v, 0, 255)); break;
                    // Accepts -32768 to 65535. A negative value goes out as its two's-complement
                    // bits, so -1 is sent as FF FF.
                    case "s:": w.Write((ushort)Parse(v, short.MinValue, ushort.MaxValue)); break;
                    case "i:": w.Write((uint)Parse(v, int.MinValue, uint.MaxValue)); break;
                    case "l:": w.Write(long.Parse(v, CultureInfo.InvariantCulture)); break;
                    case "f:": w.Write(float.Parse(v, CultureInfo.InvariantCulture)); break;
                    case "t:": WriteString(w, v, false); break;
                    case "T:": WriteString(w, v, true); break;
                    default: throw new FormatException("unknown field " + words[i]);
                }
            }
            byte[] bytes = frame.ToArray();
            if (bytes.Length - 2 > ushort.MaxValue)
            {
                throw new FormatException("reply too long");
            }
            bytes[0] = (byte)(bytes.Length - 2);
            bytes[1] = (byte)((bytes.Length - 2) >> 8);
            if (!replies.ContainsKey(key))
            {
                replies[key] = new List<byte[]>();
            }
            replies[key].Add(bytes);
        }

        private static long Parse(string v, long min, long max)
        {
            long n = long.Parse(v, CultureInfo.InvariantCulture);
            if (n < min || n > max)
            {
                throw new OverflowException(v + " is out of range");
            }
            return n;
        }

        private static void WriteString(BinaryWriter w, string v, bool wide)
        {
            // Fields are percent-decoded first, so a space must be written as %20.
            byte[] bytes = Encoding.UTF8.GetBytes(Uri.UnescapeDataString(v));
            if (wide)
            {
                w.Write(bytes.Length);
            }
            else
            {
                w.Write((ushort)bytes.Length);
            }
            w.Write(bytes);
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient c = listener.AcceptTcpClient();
                    lock (clients)
                    {
                        // A connection accepted while Stop ran is closed like the others.
                        if (stopped)
                        {
                            c.Close();
                            return;
                        }
                        clients.Add(c);
                    }
                    Thread thread = new Thread(() => Serve(c));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // Stopped.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
            }
        }

        private void Serve(TcpClient c)
        {
            try
            {
                NetworkStream stream = c.GetStream();
                Reply(stream, "connect");
                byte[] head = new byte[4];
                // A request head is its length (counting the 2-byte id and the body) and then the
                // id, both little-endian. The body is read and dropped, so only the id picks the
                // replies.
                while (stream.ReadAtLeast(head, head.Length, false) == head.Length)
                {
                    int length = head[0] | head[1] << 8;
                    if (length < 2 || stream.ReadAtLeast(new byte[length - 2], length - 2, false) < length - 2)
                    {
                        break;
                    }
                    Reply(stream, (head[2] | head[3] << 8).ToString());
                }
            }
            catch (Exception)
            {
                // The client left, or Stop closed the socket.
            }
            lock (clients)
            {
                clients.Remove(c);
            }
            c.Close();
        }

        private void Reply(NetworkStream stream, string key)
        {
            List<byte[]> frames;
            if (replies.TryGetValue(key, out frames))
            {
                foreach (byte[] frame in frames)
                {
                    stream.Write(frame, 0, frame.Length);
                }
            }
        }
    }
}
