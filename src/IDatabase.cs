/*
 * Abstract base whose subclasses supply coroutines to read and re-read data.
 */
using System.Collections;
/// <summary>
/// 数据库加载基类
/// </summary>
public abstract class IDatabase
{
    public abstract IEnumerator Read();
    public abstract IEnumerator ReRead();
}
