/*
 * Runs the copy end to end, as the run button does: InputInfo.Check first, then CopyDir.Exec.
 * xUnit makes a new instance for each test, so each test gets its own random root with empty src
 * and dst folders, and Dispose deletes the root and everything in it. The content "src" or "dst"
 * in a target file shows which side it came from.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace MyCopyWin
{
	/// <summary>
	/// 実行ボタンと同じく InputInfo.Check の後に CopyDir.Exec でコピーする
	/// </summary>
	public class CopyDirTests : IDisposable
	{
		private string root=Path.Combine(Path.GetTempPath(),Path.GetRandomFileName());
		private string src;
		private string dst;
		/// <summary>
		/// oldTime is earlier than newTime; the date-mode cases rest on that order.
		/// </summary>
		private DateTime oldTime=new DateTime(2020,1,1);
		private DateTime newTime=new DateTime(2021,1,1);

		public CopyDirTests()
		{
			src=Path.Combine(root,"src");
			dst=Path.Combine(root,"dst");
			Directory.CreateDirectory(src);
			Directory.CreateDirectory(dst);
		}

		public void Dispose()
		{
			Directory.Delete(root,true);
		}

		private void Put(string dir,string name,string text,DateTime time)
		{
			string path=Path.Combine(dir,name);
			// Creates the parent folder, so a name such as sub/c.dat can be put in one call.
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllText(path,text);
			File.SetLastWriteTime(path,time);
		}

		private InputInfo Input(string srcDir,string dstDir,int extMode,string extText)
		{
			InputInfo ii=new InputInfo();
			ii.CopySrcDir=srcDir;
			ii.CopyDstDir=dstDir;
			// Defaults are subfolders on and copy mode all; each test changes single fields
			// afterwards.
			ii.SubDirFlag=true;
			ii.CopyMode=InputInfo.COPY_MODE_ALL;
			ii.ExtMode=extMode;
			ii.ExtText=extText;
			return ii;
		}

		private void Exec(InputInfo ii)
		{
			ii.Check();
			new CopyDir(ii).Exec();
		}

		private string[] Copied()
		{
			// Returns the sorted paths of all copied files relative to dst, so assertions don't
			// depend on enumeration order; the +1 drops the separator after dst.
			return Directory.GetFiles(dst,"*",SearchOption.AllDirectories).Select(f=>f.Substring(dst.Length+1)).OrderBy(f=>f).ToArray();
		}

		[Fact]
		public void AllFilesWithSubDirsOverwriteNewerOnes()
		{
			Put(src,"a.txt","src",oldTime);
			Put(src,Path.Combine("sub","c.dat"),"src",oldTime);
			Put(dst,"a.txt","dst",newTime);

			// コピー元の末尾の区切り文字はコピー先のパスに影響しない
			Exec(Input(src+Path.DirectorySeparatorChar,dst,InputInfo.EXT_MODE_NONE,""));

			Assert.Equal(new[]{"a.txt",Path.Combine("sub","c.dat")},Copied());
			// The newer dst copy is still overwritten, because COPY_MODE_ALL ignores dates.
			Assert.Equal("src",File.ReadAllText(Path.Combine(dst,"a.txt")));
		}

		[Fact]
		public void DateModeCopiesOnlyNewerOrMissingFiles()
		{
			Put(src,"missing.txt","src",oldTime);
			Put(src,"newer.txt","src",newTime);
			Put(dst,"newer.txt","dst",oldTime);
			Put(src,"older.txt","src",oldTime);
			Put(dst,"older.txt","dst",newTime);
			Put(src,"same.txt","src",oldTime);
			Put(dst,"same.txt","dst",oldTime);

			InputInfo ii=Input(src,dst,InputInfo.EXT_MODE_NONE,"");
			ii.CopyMode=InputInfo.COPY_MODE_DATE;
			Exec(ii);

			// Only missing.txt and newer.txt are copied; an equal time, as with same.txt, doesn't
			// count as newer.
			Assert.Equal("src",File.ReadAllText(Path.Combine(dst,"missing.txt")));
			Assert.Equal("src",File.ReadAllText(Path.Combine(dst,"newer.txt")));
			Assert.Equal("dst",File.ReadAllText(Path.Combine(dst,"older.txt")));
			Assert.Equal("dst",File.ReadAllText(Path.Combine(dst,"same.txt")));
		}

		[Theory]
		[InlineData(InputInfo.EXT_MODE_1,"TXT ini")]
		[InlineData(InputInfo.EXT_MODE_2,"bak")]
		public void ExtensionListIgnoresCase(int extMode,string extText)
		{
			Put(src,"a.txt","src",oldTime);
			Put(src,"b.INI","src",oldTime);
			Put(src,"c.BAK","src",oldTime);
			Put(src,Path.Combine("sub","d.Txt"),"src",oldTime);

			Exec(Input(src,dst,extMode,extText));

			// EXT_MODE_1 with "TXT ini" keeps only the listed extensions, and EXT_MODE_2 with
			// "bak" drops them. Both give these three files whatever the case of the name or the
			// list, in subfolders too.
			Assert.Equal(new[]{"a.txt","b.INI",Path.Combine("sub","d.Txt")},Copied());
		}

		[Fact]
		public void SubDirsLeftOutWhenFlagIsOff()
		{
			Put(src,"a.txt","src",oldTime);
			Put(src,Path.Combine("sub","c.txt"),"src",oldTime);

			InputInfo ii=Input(src,dst,InputInfo.EXT_MODE_NONE,"");
			ii.SubDirFlag=false;
			Exec(ii);

			Assert.Equal(new[]{"a.txt"},Copied());
		}

		[Fact]
		public void CheckRefusesBadInput()
		{
			string none=Path.Combine(root,"none");
			// Passes only if Check throws MyCopyException with exactly this message.
			Action<string,InputInfo> refused=(msg,ii)=>Assert.Equal(msg,Assert.Throws<MyCopyException>(()=>ii.Check()).Message);

			refused("コピー元ディレクトリを指定してください",Input("",dst,InputInfo.EXT_MODE_NONE,""));
			refused("コピー元ディレクトリが存在しません",Input(none,dst,InputInfo.EXT_MODE_NONE,""));
			refused("コピー先ディレクトリを指定してください",Input(src,"",InputInfo.EXT_MODE_NONE,""));
			refused("コピー先ディレクトリが存在しません",Input(src,none,InputInfo.EXT_MODE_NONE,""));
			// The same folder on both sides is refused even though it exists.
			refused("コピー元ディレクトリとコピー先ディレクトリが同じです",Input(src,src,InputInfo.EXT_MODE_NONE,""));
			refused("コピー対象の拡張子を指定してください",Input(src,dst,InputInfo.EXT_MODE_1,""));
			refused("コピー対象外の拡張子を指定してください",Input(src,dst,InputInfo.EXT_MODE_2,""));
		}
	}
}
