/*
 * For each program, checks that its help file sits in the folder of the form's assembly and starts
 * with the four ASCII bytes "ITSF", the signature of a compiled HTML Help file.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
	public class HelpTests
	{
		[Theory]
		[InlineData(typeof(FightTimer.MainForm), "fighttimer.chm")]
		[InlineData(typeof(HIITtimer.MainForm), "hiittimer.chm")]
		[InlineData(typeof(RowCoach2.MainForm), "rowcoach.chm")]
		public void HelpFileThatTheHandlerNamesIsACompiledHelpFileBesideTheProgram(Type form, string file)
		{
			string path = Path.Combine(Path.GetDirectoryName(form.Assembly.Location), file);
			Assert.True(File.Exists(path));
			byte[] head = new byte[4];
			using (FileStream stream = File.OpenRead(path))
				stream.Read(head, 0, 4);
			Assert.Equal("ITSF", Encoding.ASCII.GetString(head));
		}
	}
}
