// Stands in for the Gui.Wizard control library, which no registry serves.
using System.Drawing;
using System.Windows.Forms;

namespace Gui.Wizard
{
	/// <summary>
	/// The band at the top of a page: its title in bold, a description
	/// under it and an image at its right.
	/// </summary>
	public class Header : UserControl
	{
		private string title = "";
		private string description = "";
		private Image image;

		public Header()
		{
			this.SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public string Title
		{
			get { return this.title; }
			set { this.title = value; this.Invalidate(); }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value; this.Invalidate(); }
		}

		public Image Image
		{
			get { return this.image; }
			set { this.image = value; this.Invalidate(); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			using (Font bold = new Font(this.Font, FontStyle.Bold))
			{
				e.Graphics.DrawString(this.title, bold, SystemBrushes.ControlText, 8, 12);
			}
			e.Graphics.DrawString(this.description, this.Font, SystemBrushes.ControlText, 24, 32);
			if (this.image != null)
				e.Graphics.DrawImage(this.image, this.Width - this.image.Width - 8, (this.Height - this.image.Height) / 2);
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, this.Height - 1, this.Width, this.Height - 1);
		}
	}
}
