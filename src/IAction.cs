using Util;

/// <summary>
/// Each action reads the body of the message with the given id from the buffer.
/// </summary>
interface IAction
{
    /// <summary>
    /// 处理逻辑消息.
    /// </summary>
    void ProcessMessage(ushort msgId, ByteBuffer readBytes);
}
