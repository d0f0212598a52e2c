/// <summary>
/// Empty internal class whose constructor takes no arguments and does nothing.
/// </summary>
internal class Class1
{
	public Class1()
	{
	}
}
