/// <summary>
/// Plain mutable holder of three independent strings, each exposed through an unchecked property;
/// all three start out null.
/// </summary>
internal class StringTriple
{
	private string first;

	private string second;

	private string third;

	public string First
	{
		get
		{
			return first;
		}
		set
		{
			first = value;
		}
	}

	public string Second
	{
		get
		{
			return second;
		}
		set
		{
			second = value;
		}
	}

	public string Third
	{
		get
		{
			return third;
		}
		set
		{
			third = value;
		}
	}
}
