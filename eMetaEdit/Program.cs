using System;
using System.Windows.Forms;

namespace eMetaEdit
{
	/// <summary>
	/// eMetaEdit の開始点
	/// </summary>
	public class Program
	{
		/// <summary>
		/// frmMain closes itself at start when no schema is chosen.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.Run(new frmMain());
		}
	}
}
