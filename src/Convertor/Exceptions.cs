/*
 * Defines the converter's exceptions: a general one built on ApplicationException with the usual
 * three constructors, and a song-list subtype of it.
 */
using System;

namespace Convertor
{
	public class ConvertorException : ApplicationException
	{
		public ConvertorException() : base() 
		{
		}

		public ConvertorException(string message) : base(message)
		{
		}

		public ConvertorException(string message, Exception innerException) 
			: base(message, innerException)
		{
		}

	}

	/// <summary>
	/// Has only a parameterless and a message constructor, with no way to pass an inner exception.
	/// </summary>
	public class InvalidSongListException : ConvertorException
	{
		public InvalidSongListException() : base()
		{	
		}

		public InvalidSongListException(string message) : base(message)
		{
		}
	}

}
