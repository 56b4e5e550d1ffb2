using System;
using System.Windows.Forms;
namespace HIITtimer
{
	static class Program
	{
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			// Both calls must run before any control is created, which is why they come before
			// MainForm is built.
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Blocks until the main form closes.
			Application.Run( new MainForm() );
		}
	}
}
