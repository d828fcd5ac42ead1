/*
 * Names the modes for picking sub-items; values are implicit, numbered from zero in declared
 * order.
 */
using System;

public enum AudioPickSubItemMode {
	Disabled,
	
	Random,
	RandomNotSameTwice,
	Sequence,
	SequenceWithRandomStart,
	AllSimultaneously,
	TwoSimultaneously,
	StartLoopSequenceWithFirst,
	
	RandomNotSameTwiceOddsEvens,
}
