/*
 * Starts the metadata editor by running MainForm on an STA thread.
 */
using System;
using System.Windows.Forms;

namespace eMetaEdit2
{
	/// <summary>
	/// メタデータエディタの起動
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run( new MainForm() );
		}
	}
}
