/// <summary>
/// An enumeration with one value, Heading, which names a text style.
/// </summary>
public enum Style
{
	Heading
}
