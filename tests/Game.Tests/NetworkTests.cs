/*
 * Checks the client network layer on its own. Connect starts a scripted GameServer and waits for
 * the socket, and InGame builds just the player and handlers that a log-in makes. The tests send a
 * request and watch the reply reach the MailController through the frame loop, and check that
 * unknown ids are logged without stopping later messages. They also check ByteBuffer's byte order
 * and end-of-buffer failure.
 */
using System;
using System.IO;
using System.Threading;
using GameClientNet;
using Server;
using UnityEngine;
using Util;
using Xunit;

public class NetworkTests : IDisposable
{
    private GameServer server;

    public void Dispose()
    {
        NetManager.GetInstance().CloseNet();
        if (server != null)
        {
            server.Stop();
        }
        // Draining the receive queue after closing leaves no reply queued for the next test.
        NetMsg.RecvMsg();
    }

    private void Connect(string script)
    {
        server = new GameServer(script);
        server.Start();
        NetManager.GetInstance().ConnectServer("127.0.0.1", (ushort)server.Port, (int)NetType.GATEWAY_NET);
        // Polls for at most 500 × 10 ms, about 5 s, while the connection is still being made.
        for (int i = 0; i < 500 && NetManager.GetInstance().IsConnecting(); i++)
        {
            Thread.Sleep(10);
        }
        Assert.True(NetManager.GetInstance().Connected);
    }

    private static MailController Mails()
    {
        return (MailController)GameManager.GetInstance().GetPlayer().GetHandler(HandlerType.MAIL);
    }

    // The scene booted, and the player with its handlers as a log-in makes them.
    private static void InGame()
    {
        GameManager gm = StartTests.Boot();
        gm.gameObject.AddComponent<TimeManager>();
        EngineLoop.Step();
        gm.NewPlayer().InitHandlers();
    }

    [Fact]
    public void MailRequestIsAnsweredIntoTheMailControllerByTheFrameLoop()
    {
        InGame();
        Connect("3001 3002 b:1 b:2 i:77 b:0 l:1700000000 t:2|Harbour%20news");
        MailAction.GetInstance().ApplyMail();
        // Each frame NetGameObject.Update drains the queue (NetMsg.RecvMsg) on this thread.
        Assert.True(StartTests.RunUntil(() => Mails().GetMailList() != null && Mails().GetMailList().Count == 1));
        MailInfo mail = Mails().GetMailList()[0];
        Assert.Equal(77, mail.MailID);
        // The time is kept exactly as sent, a long of 1700000000, and the title's %20 becomes a
        // space.
        Assert.Equal(1700000000L, mail.lTime);
        Assert.Equal("Harbour news", mail.mailTitle.GetTip());
    }

    [Fact]
    public void IdsNoActionTakesGoWhereTheCodeSendsThem()
    {
        InGame();
        // 60000: no Action's range. 3006: MailAction's range, its default throws. 6299: LimitActivityAction
        // hands it to FundAction, whose default logs it. The mail after them still arrives.
        Connect("3001 60000 b:1\n3001 3006 b:1\n3001 6299\n3001 3002 b:1 b:2 i:5 b:0 l:0 t:2|x");
        // Both console streams go to one log so the test can look for all three messages. The
        // finally block restores them even when the wait fails.
        TextWriter stdout = Console.Out, stderr = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        Console.SetError(log);
        try
        {
            MailAction.GetInstance().ApplyMail();
            Assert.True(StartTests.RunUntil(() => Mails().GetMailList() != null && Mails().GetMailList().Count == 1));
        }
        finally
        {
            Console.SetOut(stdout);
            Console.SetError(stderr);
        }
        Assert.Contains("No Action takes message 60000", log.ToString());
        Assert.Contains("MailAction failed on message 3006: System.Exception: Not Find Receive Function,ID = 3006", log.ToString());
        Assert.Contains("Not found msgid 6299", log.ToString());
    }

    [Fact]
    public void ConnectionTheServerClosesReadsAsNotConnected()
    {
        Connect("");
        // After the server stops, Connected must turn false within the same 5 s bound.
        server.Stop();
        for (int i = 0; i < 500 && NetManager.GetInstance().Connected; i++)
        {
            Thread.Sleep(10);
        }
        Assert.False(NetManager.GetInstance().Connected);
    }

    [Fact]
    public void ByteBufferIsLittleEndianAndFailsPastTheEnd()
    {
        ByteBuffer buffer = new ByteBuffer();
        buffer.WriteInt16(-2);
        buffer.WriteStringByInt16("é");
        // -2 as a little-endian Int16 is FE FF. é is two UTF-8 bytes, C3 A9, preceded by their
        // count 2 as an Int16.
        Assert.Equal(new byte[] { 0xFE, 0xFF, 2, 0, 0xC3, 0xA9 }, buffer.ToBytes());
        // Reset moves the read position back to the start of the written bytes.
        buffer.Reset();
        short n;
        string s;
        buffer.ReadInt16(out n);
        buffer.ReadStringByInt16(out s);
        Assert.Equal(-2, n);
        Assert.Equal("é", s);
        // With both values consumed, reading one more byte runs past the end and throws.
        Assert.Throws<EndOfStreamException>(() => buffer.ReadByte(out byte b));
    }
}
