namespace Client
{
	/// <summary>
	/// Base of the numbers that NumericEditor accepts; the value is the count of digits allowed.
	/// </summary>
	public enum NumericSystem
	{
		Decimal = 10
	}
}
