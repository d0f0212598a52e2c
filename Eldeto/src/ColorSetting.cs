/// <summary>
/// Public class with no fields; its constructor does nothing.
/// </summary>
public class ColorSetting
{
	public ColorSetting()
	{
	}
}
