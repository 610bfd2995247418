/*
 * Horizontal and vertical alignment choices; Left and Top are the zero defaults.
 */
namespace HTMLEngine.Core
{
	internal enum TextAlign
	{
		Left,
		Right,
		Center,
		Justify
	}

	internal enum VertAlign
	{
		Top,
		Middle,
		Bottom
	}
}
