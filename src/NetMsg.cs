using UnityEngine;
using Util;

namespace GameClientNet
{
    /// <summary>
    /// Sends requests through NetManager, and on the main thread hands each received message to
    /// MsgDispatcher.
    /// </summary>
    public static class NetMsg
    {
        private static bool logMessages;

        public static void Init(bool logMessages)
        {
            NetMsg.logMessages = logMessages;
        }

        public static void SendMsg(int msgId, ByteBuffer buffer = null)
        {
            if (logMessages)
            {
                Debug.Log("Send " + msgId);
            }
            NetManager.GetInstance().Send((ushort)msgId, buffer == null ? new byte[0] : buffer.ToBytes());
        }

        /// <summary>
        /// Called each frame: dispatches every message received since the last call.
        /// </summary>
        public static void RecvMsg()
        {
            ushort msgId;
            byte[] body;
            while (NetManager.GetInstance().TryReceive(out msgId, out body))
            {
                if (logMessages)
                {
                    Debug.Log("Receive " + msgId);
                }
                MsgDispatcher.Dispatch(msgId, new ByteBuffer(body));
            }
        }
    }
}
