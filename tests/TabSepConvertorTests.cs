using System;
using System.IO;
using System.Text;
using Xunit;

namespace Convertor.Tests
{
	/// <summary>
	/// Writes small Song Lists laid out as iTunes exports them.
	/// </summary>
	internal static class SongList
	{
		public const string Header = "Name\tArtist\tComposer\tAlbum\tGrouping\tGenre\tSize\tTime\tDisc Number\tDisc Count\tTrack Number\tTrack Count\tYear\tDate Modified\tDate Added\tBit Rate\tSample Rate\tVolume Adjustment\tKind\tEqualizer\tComments\tPlay Count\tLast Played\tMy Rating\tLocation";

		/// <summary>Two songs, one with no artist, and a short line between them.</summary>
		public static readonly string[] Lines = new string[] {
			Header,
			Row("Ça plane pour moi", "Plastic Bertrand", "Lou Deprijck", "180", @"C:\Music\Ca plane.mp3"),
			"a short\tline",
			Row("Clair de Lune", "", "Debussy", "300", @"C:\Music\Clair.mp3") };

		public static readonly string[] M3u = new string[] {
			"#EXTM3U",
			"#EXTINF:180,Plastic Bertrand - Ça plane pour moi",
			@"C:\Music\Ca plane.mp3",
			"#EXTINF:300,Debussy - Clair de Lune",
			@"C:\Music\Clair.mp3" };

		public static string Row(string name, string artist, string composer, string time, string location)
		{
			string[] fields = new string[25];
			fields[0] = name;
			fields[1] = artist;
			fields[2] = composer;
			fields[7] = time;
			fields[24] = location;
			return string.Join("\t", fields);
		}

		public static FileInfo Write(Encoding encoding, string[] lines)
		{
			string path = Path.GetTempFileName();
			File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n", encoding);
			return new FileInfo(path);
		}
	}

	public class TabSepConvertorTests
	{
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ConvertsUtf16AndUtf8SongLists(bool utf16)
		{
			Encoding encoding = utf16 ? Encoding.Unicode : new UTF8Encoding(false);
			FileInfo songList = SongList.Write(encoding, SongList.Lines);
			TabSepConvertor convertor = new TabSepConvertor(songList);
			FileInfo m3u = new FileInfo(Path.GetTempFileName());

			// another program may have the song list open for reading
			using (songList.OpenRead())
			{
				convertor.Convert();
			}
			convertor.SaveOutput(m3u);

			Assert.Equal(SongList.M3u, File.ReadAllLines(m3u.FullName));
		}

		[Fact]
		public void RefusesAFileThatIsNotASongList()
		{
			FileInfo notes = SongList.Write(Encoding.UTF8, new string[] { "Name\tArtist", "some notes" });

			Assert.Throws<InvalidSongListException>(new TabSepConvertor(notes).Convert);
		}

		[Fact]
		public void ReportsProgressWithinTheRangeItAnnounced()
		{
			TabSepConvertor convertor = new TabSepConvertor(SongList.Write(Encoding.Unicode, SongList.Lines));
			int max = -1, total = 0, events = 0;
			convertor.ConversionStarted += delegate(object sender, ConversionStartedEventArgs e) { max = e.Max; };
			convertor.ConversionProgress += delegate(object sender, ConversionProgressEventArgs e) { total += e.Increment; events++; };

			convertor.Convert();

			Assert.Equal(3, events);
			Assert.InRange(total, 1, max);
		}
	}
}
