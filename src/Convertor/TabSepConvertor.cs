using System;
using System.IO;
using System.Text;

namespace Convertor
{	
	/// <summary> 
	/// Converts tab separated file of songs into an M3U Playlist.
	/// Its responsibility is to:
	/// 
	/// <ul>
	/// <li>determine if the input file is the correct format (Unicode)</li>
	/// <li>notify client's when a conversion in progress</li>
	/// <li>convert the Songlist into an M3U</li>
	/// <li>Save the file at a given location</li>
	/// </ul>
	/// </summary>
	public class TabSepConvertor
	{
		FileInfo songlist;
		FileInfo tempm3u;

		/// <summary>
		/// The first line must equal this exactly. It is used both to recognise a songlist and to
		/// pick its encoding.
		/// </summary>
		const string HEADER_LINE = "Name\tArtist\tComposer\tAlbum\tGrouping\tGenre\tSize\tTime\tDisc Number\tDisc Count\tTrack Number\tTrack Count\tYear\tDate Modified\tDate Added\tBit Rate\tSample Rate\tVolume Adjustment\tKind\tEqualizer\tComments\tPlay Count\tLast Played\tMy Rating\tLocation";

		// field indices
		const int NAME_IDX = 0;
		const int ARTIST_IDX = 1;
		const int COMPOSER_IDX = 2;
		/// <summary>
		/// The "Time" column, copied verbatim into the EXTINF line.
		/// </summary>
		const int LENGTH_IDX = 7;
		const int LOCATION_IDX = 24;

		/// <summary>
		/// Splitting with this limit keeps any extra tabs inside the last field, Location.
		/// </summary>
		const int NUM_COLUMNS = 25;		

		public event ConversionStartedEventHandler ConversionStarted;
		public event ConversionProgressEventHandler ConversionProgress;

		public TabSepConvertor(FileInfo songlist)
		{
			this.songlist = songlist;			
			// GetTempFileName creates the empty file straight away. Only the finalizer deletes it,
			// so it stays until garbage collection.
			tempm3u = new FileInfo(Path.GetTempFileName());
		}

		/// <summary> Destructor - removes temporary file</summary>
		~TabSepConvertor()
		{
			if (tempm3u != null)
				tempm3u.Delete();
		}	

		/// <summary> Converts a Tab Sep file into an M3U file</summary>
		public void Convert()
		{
			FileStream fs = null;
			StreamReader reader = null;
			StreamWriter writer = null;

			try 
			{
				// set up tab separate file and output writer
				Encoding encoding = getEncoding(songlist);
				fs = new FileStream(songlist.FullName, FileMode.Open, FileAccess.Read);
				reader = new StreamReader(fs, encoding);			

				// fire ConversionStarted event, client can show a ProgressBar
				int numCharsInFile = getNumCharsInFile(songlist, encoding);
				// Max is derived from the byte count. A UTF-16 file of 1000 bytes gives 500. UTF-8
				// counts every byte, so multi-byte characters make Max larger than the true
				// character count.
				OnConversionStarted(new ConversionStartedEventArgs(0, numCharsInFile));

				// read header line
				string readLine = reader.ReadLine();		

				// inform clients of progress				
				OnConversionProgress(new ConversionProgressEventArgs(readLine.Length + 2));			

				// write to file
				writer = new StreamWriter(tempm3u.OpenWrite());					

				// Written after the header line has been consumed, so that line never becomes an
				// entry.
				writeHeader(writer);

				// read each line and write the song it describes
				while ((readLine = reader.ReadLine()) != null) 			
					convertEntry(writer, readLine);					

			}
			catch (InvalidSongListException e) 
			{	
				// Must come before catch (Exception), which would otherwise wrap this subclass as
				// a generic ConvertorException.
				throw e;
			}
			catch (Exception e)
			{
				throw new ConvertorException("Problem converting Song List", e);
			}
			finally
			{
				// The writer is flushed and closed here, so the temp file is complete before
				// SaveOutput can copy it.
				if (reader != null)
					reader.Close();
				if (fs != null)
					fs.Close();
				if (writer != null) 
				{
					writer.Flush();
					writer.Close();
				}
			}			
		}

		/// <summary>
		/// Copies the resulting M3U to the given location.
		/// </summary>
		public void SaveOutput(FileInfo m3uLocation)
		{
			// Overwrites any existing file. The temp copy remains until this object is finalized.
			tempm3u.CopyTo(m3uLocation.FullName, true);
		}

		/// <summary>
		/// Queries the songlist metadata and state of the converter, and converts
		/// this information into an M3U styled entry
		/// </summary>
		private void convertEntry(StreamWriter writer, string line)
		{
			// get list of all song meta data
			string[] record = line.Split(new Char[] { '\t' }, NUM_COLUMNS);
			
			// Lines with fewer than 25 fields, such as a blank line, are skipped without a
			// progress event, so the bar can finish short of Max.
			if (record.Length < NUM_COLUMNS) 
				return;
			
			// create names for relevant data
			string name = record[NAME_IDX];
			string artist = record[ARTIST_IDX];

			// An empty Artist falls back to Composer.
			if (artist.Equals(""))
				artist = record[COMPOSER_IDX];
			
			string length = record[LENGTH_IDX];
			string location = record[LOCATION_IDX];      	
			
			// write to file			
			writeEntry(writer, name, artist, length, location);			

			// inform clients of progress
			OnConversionProgress(new ConversionProgressEventArgs(line.Length + 2));
		}
		
		private void writeHeader(StreamWriter writer)
		{
			writer.WriteLine("#EXTM3U");
		}

		private void writeEntry(StreamWriter writer, string name, string artist, string length, string location)
		{
			// Produces "#EXTINF:245,Artist - Name" for a Time of "245", followed by the location
			// line.
			writer.WriteLine("#EXTINF:{0},{1} - {2}", length, artist, name);
			writer.WriteLine(location);
		}

		/// <summary>
		/// Warns the user if the file is not a valid Itunes songlist.
		/// Sonlists are encoded as either Unicode, UTF-8 or Ascii.
		/// This function returns on of the first two, depending on the type of
		/// songlist file.
		/// </summary> 
		/// <param name="songlist">file to be checked</param>
		/// <returns>Encoding type that the songlist file is encoded with</returns>
		private Encoding getEncoding(FileInfo songlist)
		{
			Encoding encoding;
			// Order matters: UTF-16 is tried first. An ASCII header reads identically as UTF-8, so
			// ASCII files take the UTF-8 branch.
			if (isEncodedAs(songlist, Encoding.Unicode)) 
			{
				encoding = Encoding.Unicode;
			}
			else if (isEncodedAs(songlist, Encoding.UTF8)) 
			{
				encoding = Encoding.UTF8;
			}
			else 
			{
				throw new InvalidSongListException("Not an Apple Songlist");					
			}

			return encoding;
		}

		/// <summary>
		/// Determines whether the given file is encoded as the specified Encoding
		/// </summary>
		/// <param name="songlist">file to be checked</param>
		/// <param name="encoding">type of encoding to check for</param>
		private bool isEncodedAs(FileInfo songlist, Encoding encoding) 
		{
			// Reads only the first line. An empty file gives null, which never matches.
			FileStream fs = new FileStream(songlist.FullName, FileMode.Open, FileAccess.Read);
			StreamReader reader = new StreamReader(fs, encoding);
			string line = reader.ReadLine();
			fs.Close();
			reader.Close();

			return HEADER_LINE.Equals(line);
		}

		/// <summary>
		/// Provides the number of decoded characters in a file 
		/// </summary>
		/// <param name="file">FileInfo on which to check number of characters</param>
		/// <param name="encoding">what decoding of file to check</param>
		private int getNumCharsInFile(FileInfo file, Encoding encoding) 
		{
			int numCharsInFile;
			int numBytesInFile = (int) file.Length;

			// determine the number of chars in the file
			if (encoding == Encoding.Unicode)
				numCharsInFile = numBytesInFile / 2;
			else 
				numCharsInFile = numBytesInFile;
			
			return numCharsInFile;
		}

		/// <summary>
		/// Tell clients that the conversion process has started
		/// </summary>
		/// <param name="e">contains the range of characters to be processed</param>
		protected virtual void OnConversionStarted(ConversionStartedEventArgs e)
		{
			// Copying to a local means an unsubscribe between the null check and the call cannot
			// leave a null delegate.
			ConversionStartedEventHandler handler = ConversionStarted;
			if (handler != null)
			{
				handler(this, e); // Invokes the delegates. 
			}
		}

		/// <summary>
		/// Tell clients how the conversion process is proceeding
		/// </summary>
		/// <param name="e">contains the number of characters processed since
		///	the last event</param>
		public virtual void OnConversionProgress(ConversionProgressEventArgs e)
		{
			ConversionProgressEventHandler  handler = ConversionProgress;
			if (handler != null)
			{
				handler(this, e); 
			}
		}

	}
}
