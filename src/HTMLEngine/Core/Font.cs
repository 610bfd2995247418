/*
 * Bit-flag enums for text decoration and font style, combinable with bitwise OR.
 */
using System;

namespace HTMLEngine.Core
{
	[Flags]
	internal enum DrawTextDeco
	{
		None = 0x00,
		Underline = 0x01,
		Strike = 0x02
	}

	[Flags]
	internal enum FontStyle
	{
		Normal = 0x0,
		Bold = 0x01,
		Italic = 0x02,
		Underline = 0x04,
		Strike = 0x08
	}
}
