using UnityEngine;

/// <summary>
/// Pairs a condition object with its configured row so it can be evaluated later.
/// </summary>
public class ConditionContext
{
	/// <summary>
	/// The condition.
	/// </summary>
	private ICondition condition;
	/// <summary>
	/// The buff trigger condition.
	/// </summary>
	private BuffTriggerConditionInfo buffTriggerConditionInfo;

	/// <summary>
	/// Initializes a new instance of the <see cref="ConditionContext"/> class.
	/// </summary>
	/// <param name="condition">Condition.</param>
	public ConditionContext (ICondition condition ,BuffTriggerConditionInfo buffTriggerConditionInfo){

		this.condition = condition;
		this.buffTriggerConditionInfo = buffTriggerConditionInfo;
	}

	/// <summary>
	/// Passes the stored row so one stateless condition instance can serve different thresholds.
	/// </summary>
	public bool IsTrigger (AbsWarship warship ,AbsFightBuff buff)
	{
		
		return  condition.IsTrigger (warship ,buffTriggerConditionInfo ,buff);
	}

}
