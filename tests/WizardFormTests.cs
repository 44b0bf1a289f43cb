using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Convertor.UI;
using Xunit;

namespace Convertor.Tests
{
	public class WizardFormTests
	{
		[Fact]
		public void ConvertsASongListAndSavesTheM3u()
		{
			FileInfo songList = SongList.Write(Encoding.Unicode, SongList.Lines);
			string m3u = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".m3u");
			// the conversion runs in the background; its results must reach the form on the form's own thread
			Control.CheckForIllegalCrossThreadCalls = true;
			WizardForm form = new WizardForm();
			form.Show();
			Button next = (Button)form.Controls.Find("nextButton", true)[0];

			next.PerformClick();
			form.Controls.Find("browseTextBox", true)[0].Text = songList.FullName;
			next.PerformClick();
			DateTime deadline = DateTime.Now.AddSeconds(20);
			do
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			while (!next.Enabled && DateTime.Now < deadline);
			next.PerformClick();
			form.Controls.Find("saveTextBox", true)[0].Text = m3u;
			next.PerformClick();

			Assert.Equal(SongList.M3u, File.ReadAllLines(m3u));
			Assert.Equal("Finish", next.Text);
			next.PerformClick();
			Assert.True(form.IsDisposed);
		}
	}
}
