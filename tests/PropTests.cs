/*
 * Checks that Prop returns every InputInfo field unchanged, including a non-ASCII path that must
 * survive Shift_JIS. A file not written by WriteProp must make ReadProp throw. Each test gets its
 * own temp file, deleted on Dispose.
 */
using System;
using System.IO;
using Xunit;

namespace MyCopyWin
{
	public class PropTests : IDisposable
	{
		private string fileName=Path.GetTempFileName();

		public void Dispose()
		{
			File.Delete(fileName);
		}

		[Fact]
		public void SettingsComeBackAsSaved()
		{
			InputInfo ii=new InputInfo();
			ii.CopySrcDir="C:\\コピー元\\データ";
			ii.CopyDstDir="D:\\backup";
			ii.SubDirFlag=true;
			ii.CopyMode=InputInfo.COPY_MODE_DATE;
			ii.ExtMode=InputInfo.EXT_MODE_2;
			ii.ExtText="bak tmp";
			new Prop(fileName).WriteProp(ii);

			InputInfo read=new Prop(fileName).ReadProp();

			Assert.Equal(ii.CopySrcDir,read.CopySrcDir);
			Assert.Equal(ii.CopyDstDir,read.CopyDstDir);
			Assert.Equal(ii.SubDirFlag,read.SubDirFlag);
			Assert.Equal(ii.CopyMode,read.CopyMode);
			Assert.Equal(ii.ExtMode,read.ExtMode);
			Assert.Equal(ii.ExtText,read.ExtText);
		}

		[Fact]
		public void OtherFileIsRefused()
		{
			// Once ReadProp skips the first line, "b" isn't XML, so reading fails.
			File.WriteAllText(fileName,"a\r\nb\r\n");

			Assert.ThrowsAny<Exception>(()=>new Prop(fileName).ReadProp());
		}
	}
}
