// Stands in for the Gui.Wizard control library, which no registry serves.
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
	/// <summary>
	/// A page body with an image down its left side and a title to its right,
	/// holding child controls below the title.
	/// </summary>
	public class InfoContainer : UserControl
	{
		private string pageTitle = "";
		private Image image;

		public InfoContainer()
		{
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public string PageTitle
		{
			get { return this.pageTitle; }
			set { this.pageTitle = value; this.Invalidate(); }
		}

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.Invalidate(); }
		}

		/// <summary>
		/// Where the title and text start, right of the image.
		/// </summary>
		protected int TextLeft
		{
			get { return (this.image != null ? this.image.Width : 0) + 12; }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (this.image != null)
				e.Graphics.DrawImage(this.image, 0, 0, this.image.Width, this.Height);
			using (Font titleFont = new Font(this.Font.FontFamily, 12, FontStyle.Bold))
			{
				e.Graphics.DrawString(this.pageTitle, titleFont, SystemBrushes.ControlText, new RectangleF(this.TextLeft, 16, this.Width - this.TextLeft - 8, 40));
			}
		}
	}

	/// <summary>
	/// An InfoContainer that draws a text under its title, such as a wizard's finish page.
	/// </summary>
	public class InfoPage : InfoContainer
	{
		private string pageText = "";

		public string PageText
		{
			get { return this.pageText; }
			set { this.pageText = value; this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			e.Graphics.DrawString(this.pageText, this.Font, SystemBrushes.ControlText, new RectangleF(this.TextLeft, 56, this.Width - this.TextLeft - 8, this.Height - 64));
		}
	}
}
