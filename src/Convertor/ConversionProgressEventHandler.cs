using System;

namespace Convertor
{
	/// <summary>
	/// Passed to clients when the SongWizard is performinging a conversion,
	/// it indicates the number of characters processed since the 
	/// last event and is used to set the progressBar indicator.
	/// </summary>
	public class ConversionProgressEventArgs : EventArgs
	{
		private int progressIncrement;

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
