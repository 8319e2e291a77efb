/// <summary>
/// Sub-item pick modes with implicit values 0 to 7, so Disabled is the default.
/// </summary>
public enum AudioPickSubItemMode
{
	Disabled,	
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst
}
