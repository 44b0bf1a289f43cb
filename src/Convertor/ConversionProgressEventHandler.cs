using System;

namespace Convertor
{
	/// <summary>
	/// Handles the progress of a conversion.
	/// </summary>
	public delegate void ConversionProgressEventHandler(object sender, ConversionProgressEventArgs e);

	/// <summary>
	/// Passed to clients when the SongWizard is performing a conversion,
	/// it indicates the number of characters processed since the 
	/// last event and is used to set the progressBar indicator.
	/// </summary>
	public class ConversionProgressEventArgs : EventArgs
	{
		/// <summary>
		/// Amount processed since the previous event, not a running total, so clients add it to the
		/// bar's current value.
		/// </summary>
		private int progressIncrement;

		/// <summary>
		/// TabSepConvertor passes the length of the line just read plus 2.
		/// </summary>
		public ConversionProgressEventArgs(int progressIncrement)
		{
			this.progressIncrement = progressIncrement;
		}

		public int Increment
		{
			get
			{
				return progressIncrement;
			}
		}
	}
}
