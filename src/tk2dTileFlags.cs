/*
 * Bit flags at bits 24 to 26 that can be combined; for example, FlipX|Rot90 is 0x05000000.
 */
using System;

[Flags] 
public enum tk2dTileFlags {
	None = 0,
	FlipX = 1 << 24,
	FlipY = 1 << 25,
	Rot90 = 1 << 26
}
