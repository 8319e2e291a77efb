/// <summary>
/// The kind of a buff's trigger condition: one of the ConditionTypeDefine ids, as the condition
/// table gives it.
/// </summary>
public struct ConditionKind
{
    private readonly int value;

    private ConditionKind(int value)
    {
        this.value = value;
    }

    public static explicit operator ConditionKind(int value)
    {
        return new ConditionKind(value);
    }

    public static implicit operator int(ConditionKind kind)
    {
        return kind.value;
    }

    public override string ToString()
    {
        return value.ToString();
    }
}
