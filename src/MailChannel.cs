/// <summary>
/// Numeric mail type codes compared against MailInfo.type.
/// </summary>
public class MailChannel
{
	public enum MailType
	{

		SysToPlayer	= 0,
		SysToSys	= 5,	
		Attack		= 2,	
		Defense		= 3,	
	}
	
	
}
