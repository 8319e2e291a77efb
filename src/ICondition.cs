/// <summary>
/// Trigger check: takes a warship, trigger info and a buff, and returns whether the trigger fires.
/// </summary>
public interface ICondition
{
    bool IsTrigger(AbsWarship warship, BuffTriggerConditionInfo buffTriggerConditionInfobuff, AbsFightBuff buff);
}
