/*
 * Keeps one TCP link as a lazily created singleton. ConnectServer closes any old link and starts a
 * background thread that connects and then reads frames into a concurrent queue, which TryReceive
 * drains from the caller's thread. Send builds a frame and writes it on the caller's thread. The
 * fields client, connecting and connected are shared by both threads and only touched under sync.
 * Each thread compares its own TcpClient with client before changing state, so a thread left over
 * from an earlier link never clears the state of a newer one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace GameClientNet
{
    /// <summary>
    /// The TCP link to the game server. A frame is a 16-bit length of what follows, a 16-bit id and
    /// the body, all little-endian. Frames are read on a background thread and queued; NetMsg.RecvMsg
    /// takes them off the queue on the main thread.
    /// </summary>
    public class NetManager
    {
        private static NetManager instance;

        /// <summary>
        /// Guards client, connecting and connected, which both the caller's thread and the reader
        /// thread change.
        /// </summary>
        private readonly object sync = new object();
        /// <summary>
        /// Each entry pairs a message id with its body. The queue is concurrent, so the reader
        /// enqueues and TryReceive dequeues without taking sync.
        /// </summary>
        private readonly ConcurrentQueue<KeyValuePair<ushort, byte[]>> received = new ConcurrentQueue<KeyValuePair<ushort, byte[]>>();
        private TcpClient client;
        private bool connecting;
        private bool connected;

        public static NetManager GetInstance()
        {
            if (instance == null)
            {
                instance = new NetManager();
            }
            return instance;
        }

        public bool Connected
        {
            get { lock (sync) { return connected; } }
        }

        public bool IsConnecting()
        {
            lock (sync) { return connecting; }
        }

        /// <summary>
        /// Starts connecting in the background: IsConnecting() is true until the attempt ends, then
        /// Connected tells whether it succeeded. The type names the link (NetType); there is one link.
        /// </summary>
        public void ConnectServer(string ip, ushort port, int type)
        {
            // Closing first replaces client, so the previous reader thread sees it is no longer
            // current when it ends.
            CloseNet();
            TcpClient c = new TcpClient();
            lock (sync)
            {
                client = c;
                connecting = true;
            }
            // The lambda captures c, so this thread always works on its own attempt's client, even
            // after client is replaced.
            Thread thread = new Thread(() => ConnectAndRead(c, ip, port));
            thread.IsBackground = true;
            thread.Start();
        }

        public void CloseNet()
        {
            TcpClient c;
            lock (sync)
            {
                c = client;
                client = null;
                connected = false;
                connecting = false;
            }
            if (c != null)
            {
                c.Close();
            }
        }

        public void Send(ushort msgId, byte[] body)
        {
            // The length field also counts the 2 id bytes, so the largest body is 65533 bytes
            // (65533 + 2 = 65535).
            if (body.Length > ushort.MaxValue - 2)
            {
                throw new ArgumentException("Message " + msgId + " is too long: " + body.Length + " bytes");
            }
            TcpClient c;
            lock (sync)
            {
                // client is taken only once connected is true, so a message sent while still
                // connecting is logged and dropped.
                c = connected ? client : null;
            }
            if (c == null)
            {
                Debug.LogWarning("Not connected: message " + msgId + " not sent");
                return;
            }
            byte[] frame = new byte[4 + body.Length];
            // For example, a 10-byte body with id 6201 gives the length 12 as bytes 0x0C, 0x00 and
            // the id 0x1839 as bytes 0x39, 0x18.
            frame[0] = (byte)(body.Length + 2);
            frame[1] = (byte)((body.Length + 2) >> 8);
            frame[2] = (byte)msgId;
            frame[3] = (byte)(msgId >> 8);
            Array.Copy(body, 0, frame, 4, body.Length);
            try
            {
                // The write runs outside the lock, so a slow write does not hold up Connected or
                // IsConnecting.
                c.GetStream().Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Send of message " + msgId + " failed: " + e.Message);
                // Drop clears the shared state only if c is still the current client.
                Drop(c);
            }
        }

        public bool TryReceive(out ushort msgId, out byte[] body)
        {
            KeyValuePair<ushort, byte[]> frame;
            // With nothing queued, frame stays default, so the caller gets id 0, a null body and
            // false.
            bool got = received.TryDequeue(out frame);
            msgId = frame.Key;
            body = frame.Value;
            return got;
        }

        private void ConnectAndRead(TcpClient c, string ip, ushort port)
        {
            try
            {
                // A failed connect is only logged; the c.Connected check below decides the
                // outcome.
                c.Connect(ip, port);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Connect to " + ip + ":" + port + " failed: " + e.Message);
            }
            lock (sync)
            {
                // A different client here means CloseNet or a newer ConnectServer ran during the
                // connect, so this attempt closes itself and changes no state.
                if (client != c)
                {
                    // Closed or replaced while connecting.
                    c.Close();
                    return;
                }
                connecting = false;
                connected = c.Connected;
                if (!connected)
                {
                    client = null;
                    c.Close();
                    return;
                }
            }
            try
            {
                NetworkStream stream = c.GetStream();
                byte[] head = new byte[2];
                // With throwOnEndOfStream false, ReadAtLeast returns fewer bytes at end of stream,
                // and that ends the loop.
                while (stream.ReadAtLeast(head, head.Length, false) == head.Length)
                {
                    // The shift binds tighter than |, so the two length bytes combine
                    // little-endian; for example, bytes 0x0C, 0x00 give a 12-byte frame: a 2-byte
                    // id and a 10-byte body.
                    byte[] frame = new byte[head[0] | head[1] << 8];
                    // A frame under 2 bytes cannot hold an id, and a short read means the stream
                    // ended partway through, so either one ends reading.
                    if (frame.Length < 2 || stream.ReadAtLeast(frame, frame.Length, false) < frame.Length)
                    {
                        break;
                    }
                    byte[] body = new byte[frame.Length - 2];
                    Array.Copy(frame, 2, body, 0, body.Length);
                    // The first two frame bytes are the id; the rest, copied above, is the body.
                    received.Enqueue(new KeyValuePair<ushort, byte[]>((ushort)(frame[0] | frame[1] << 8), body));
                }
            }
            catch (Exception)
            {
                // The socket was closed, here or by the server.
            }
            // Reached however the loop ended: end of stream, a bad length or an exception.
            Drop(c);
        }

        /// <summary>
        /// Clears the shared state only when c is still current, but always closes c.
        /// </summary>
        private void Drop(TcpClient c)
        {
            lock (sync)
            {
                if (client == c)
                {
                    client = null;
                    connected = false;
                }
            }
            c.Close();
        }
    }
}
