using System;

namespace Convertor
{
	/// <summary>
	/// Handles the start of a conversion.
	/// </summary>
	public delegate void ConversionStartedEventHandler(object sender, ConversionStartedEventArgs e);

	/// <summary>	
	/// Event used when song conversion starts. Gives client an opportunity 
	/// to show a ProgressBar
	/// </summary>
	public class ConversionStartedEventArgs : EventArgs
	{
		private int progressMin;
		private int progressMax;

		/// <summary>
		/// TabSepConvertor passes 0 and an estimate from the file size, so the increments need not
		/// add up exactly to max.
		/// </summary>
		public ConversionStartedEventArgs(int min, int max)
		{
			progressMin = min;
			progressMax = max;
		}

		public int Min
		{
			get
			{
				return progressMin;
			}
		}

		public int Max
		{
			get
			{
				return progressMax;
			}
		}
	}
}
