using System;

namespace Client
{
	public delegate void ValueChangedEventHandler(object sender, ValueChangedEventArgs e);
	
	/// <summary>
	/// Carries the new value of a NumericEditor to ValueChanged subscribers.
	/// </summary>
	public class ValueChangedEventArgs : EventArgs
	{
		private decimal value;
		
		public ValueChangedEventArgs(decimal value)
		{
			this.value = value;
		}
		
		public decimal Value {
			get {
				return this.value;
			}
		}
	}
}
