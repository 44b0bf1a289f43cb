/*
 * Holds one track's artist, title, whole-second duration and location, set field by field, and
 * writes them as a two-line extended M3U entry.
 */
using System;
using System.IO;

namespace Convertor
{
	public class TrackInfo
	{
		private string artist;
		private string title;
		private int durationSecs;
		private string location;
    
		public TrackInfo()
		{
		}

		public string Title 
		{
			get { return title; }
			set { title = value; }
		}

		public string Artist
		{
			get { return artist; }
			set { artist = value; }
		}

		public int DurationSecs
		{
			get { return durationSecs; }
			set { durationSecs = value; }
		}


		public string Location
		{
			get { return location; }
			set { location = value; }
		}

		public void SetDurationMillis(string millis) 
		{
			// Integer division truncates, so "245678" ms gives 245 seconds. Non-numeric text makes
			// Int32.Parse throw.
			durationSecs = Int32.Parse(millis) / 1000;
		}

		public void Write(StreamWriter writer)
		{
			// Writes, for example, "#EXTINF:245,Artist - Title", followed by the location on its
			// own line.
			writer.WriteLine("#EXTINF:{0},{1} - {2}", durationSecs, artist, title);
			writer.WriteLine(location);
		}
	}
}
