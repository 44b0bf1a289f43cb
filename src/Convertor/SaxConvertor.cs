/*
 * Streams an Apple plist song list through an XmlTextReader and writes each track as an extended
 * M3U entry. convert passes each node to StartElement, EndElement or ProcessText. These share
 * flags and the last key text, which record whether the reader is inside the Tracks dictionary and
 * inside one track's dictionary. The output writer is opened by the constructor and closed when
 * convert finishes.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;

namespace Convertor
{
	public class SaxConvertor
	{
		private Stream xmlStream;

		private bool inTracksSection = false;
		private bool inPlaylistSection = false;
		private bool isKey;
		/// <summary>
		/// Text of the most recent key element. It decides which track field the next text node
		/// fills, and when it equals Tracks, the next dict opens the tracks section.
		/// </summary>
		private string key;
		private bool inTrack = false;		

		private Hashtable tracks = new Hashtable();

		private TrackInfo trackInfo;

		private StreamWriter m3u;

        private bool keepReading;

		// Element names
		private const string ELEM_KEY = "key";
		private const string ELEM_DICT = "dict";

		// iTunesSongList Keys
		private const string KEY_TRACKS = "Tracks";
		private const string KEY_NAME = "Name";
		private const string KEY_ARTIST = "Artist";
		private const string KEY_TIME = "Total Time";
		private const string KEY_LOCATION = "Location";

		public SaxConvertor(Stream xmlStream)
		{
			this.xmlStream = xmlStream;
			// The output file is created here, in the current directory under a fixed name, even
			// if convert is never run.
			m3u = getTempFileWriter();
		}

		public void convert()
		{
			try
			{			
				XmlTextReader reader = new XmlTextReader(this.xmlStream);				
				reader.WhitespaceHandling = WhitespaceHandling.None;
				// With no resolver, the external DTD named in the DOCTYPE is not fetched.
				reader.XmlResolver = null;

                keepReading = true;
				while (reader.Read() && keepReading)
				{
					switch (reader.NodeType)
					{
						case XmlNodeType.DocumentType:
							// A plist doctype writes the #EXTM3U header. Any other doctype throws
							// an XmlException, which the catch below rewraps.
							if (reader.Name.Equals("plist")) 
								writeHeader(m3u);
							else 
								throw new XmlException("Not an Apple Songlist, doctype is: " + reader.Name);
							break;

						case XmlNodeType.Element:
							StartElement(reader.Name);
							break;
						case XmlNodeType.EndElement:
							EndElement(reader.Name);
							break;
						case XmlNodeType.Text:
							ProcessText(reader.Value);
							break;
						case XmlNodeType.Attribute:
							//do nothing
							break;
					}
				}
			}
			catch (XmlException xmlE)
			{
				Console.WriteLine("error occured: " + xmlE.Message);
				// Callers see parse failures as a ConvertorException that keeps the original as
				// its inner exception.
				throw new ConvertorException(xmlE.Message, xmlE);
			}
			finally
			{
				// Runs on success and on failure, so entries written before an error stay in the
				// file.
				m3u.Close();
			}
		}

		private void writeHeader(StreamWriter writer)
		{
			writer.WriteLine("#EXTM3U");
		}

		private void StartElement(string elementName)
		{
			// remember the element with a bool
			isKey = elementName.Equals(ELEM_KEY);
			if (isKey)
				return;

			isKey = false;
			// After <key>Tracks</key>, the next dict opens the tracks section. Each dict inside
			// that section then starts a fresh TrackInfo.
			if (elementName.Equals(ELEM_DICT))
			{
				if (inTracksSection)
				{
					inTrack = true;
					trackInfo = new TrackInfo();
				}				
				else if (KEY_TRACKS.Equals(key))
				{
					inTracksSection = true;
				}
			}
		}

		private void EndElement(string elementName)
		{
			// Closing a track dict writes that track out. Closing the outer tracks dict leaves the
			// section, so later dicts are not read as tracks.
			if (elementName.Equals(ELEM_DICT))
			{
				if (inTrack)
				{
					inTrack = false;
					trackInfo.Write(m3u);
				}
				else if (inTracksSection) 
				{
					inTracksSection = false;
				}
			}
		}

		private void ProcessText(string text)
		{
			if (isKey)
			{
				key = text;
			}
			else if (inTracksSection)
			{
				// Text for any other key is dropped.
				switch (key)
				{
					case KEY_NAME:
						trackInfo.Title = text;
						break;
					case KEY_ARTIST:
						trackInfo.Artist = text;
						break;
					case KEY_TIME:
						trackInfo.SetDurationMillis(text);
						break;
					case KEY_LOCATION:
						trackInfo.Location = text;
						break;
				}
			}
		}

		private StreamWriter getTempFileWriter()
		{
			return File.CreateText("foondaddy.m3u");
		}
	}
}
