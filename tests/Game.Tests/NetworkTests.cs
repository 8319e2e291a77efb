using System;
using System.Collections.Generic;
using System.Threading;
using GameClientNet;
using Server;
using Util;
using Xunit;

public class NetworkTests : IDisposable
{
    /// <summary>
    /// Takes the place of an Action while none of the game's compiles: the same GetInstance and
    /// ProcessMessage shape, with a switch that parses one reply, throws on one id, passes on the rest.
    /// </summary>
    public class EchoAction
    {
        private static readonly EchoAction instance = new EchoAction();
        public readonly List<string> got = new List<string>();

        public static EchoAction GetInstance()
        {
            return instance;
        }

        public void ProcessMessage(ushort msgId, ByteBuffer readBytes)
        {
            switch (msgId)
            {
                case 60002:
                    int n;
                    string s;
                    readBytes.ReadInt32(out n);
                    readBytes.ReadStringByInt16(out s);
                    got.Add(n + " " + s + " on " + Environment.CurrentManagedThreadId);
                    break;
                case 60004:
                    throw new Exception("Not Find Receive Function,ID = " + msgId);
                default:
                    got.Add("passed on " + msgId);
                    break;
            }
        }
    }

    static NetworkTests()
    {
        MsgDispatcher.Register(60001, 60099, typeof(EchoAction).AssemblyQualifiedName);
    }

    private GameServer server;
    private readonly List<string> got = EchoAction.GetInstance().got;
    private readonly int thread = Environment.CurrentManagedThreadId;

    public NetworkTests()
    {
        got.Clear();
    }

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        if (server != null)
        {
            server.Stop();
        }
        NetMsg.RecvMsg();
    }

    private void Connect(string script)
    {
        server = new GameServer(script);
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        Until(() => !NetManager.GetInstance().IsConnecting());
        Assert.True(NetManager.GetInstance().Connected);
    }

    private static void Until(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++)
        {
            NetMsg.RecvMsg();
            Thread.Sleep(10);
        }
    }

    [Fact]
    public void RequestReachesServerAndItsReplyReachesTheAction()
    {
        Connect("connect 60002 i:0 t:welcome\n60001 60002 i:42 t:hello%20sea");
        Until(() => got.Count == 1);
        ByteBuffer request = new ByteBuffer();
        request.WriteInt32(7);
        NetMsg.SendMsg(60001, request);
        Until(() => got.Count == 2);
        Assert.Equal(new[] { "0 welcome on " + thread, "42 hello sea on " + thread }, got);
    }

    [Fact]
    public void IdsNoActionTakesGoWhereTheCodeSendsThem()
    {
        // 61000 is in no Action's range; 60006 falls to the Action's default; 60004 makes it throw.
        Connect("60001 61000 b:1\n60001 60006 b:1\n60001 60004\n60001 60002 i:1 t:x");
        NetMsg.SendMsg(60001);
        Until(() => got.Count == 2);
        Assert.Equal(new[] { "passed on 60006", "1 x on " + thread }, got);
    }

    [Fact]
    public void ConnectionTheServerClosesReadsAsNotConnected()
    {
        Connect("");
        server.Stop();
        Until(() => !NetManager.GetInstance().Connected);
        Assert.False(NetManager.GetInstance().Connected);
    }

    [Fact]
    public void ByteBufferIsLittleEndianAndFailsPastTheEnd()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(-2);
        buffer.WriteStringByInt16("é");
        Assert.Equal(new byte[] { 0xFE, 0xFF, 2, 0, 0xC3, 0xA9 }, buffer.ToBytes());
        buffer.Reset();
        short n;
        string s;
        buffer.ReadInt16(out n);
        buffer.ReadStringByInt16(out s);
        Assert.Equal(-2, n);
        Assert.Equal("é", s);
        Assert.Throws<System.IO.EndOfStreamException>(() => buffer.ReadByte(out byte b));
    }
}
