/*
 * Holds the copy settings that pass from the main window to CopyDir and checks them before a copy.
 * Check throws MyCopyException with a user-facing message at the first broken rule, and the form
 * tells that exception apart from other errors. The integer constants name the values CopyMode and
 * ExtMode may take.
 */
using System;
using System.IO;

namespace MyCopyWin
{
	internal class MyCopyException : ApplicationException
	{
		public MyCopyException(string msg) : base(msg)
		{
		}
	}

	internal class InputInfo
	{
		/// <summary>
		/// CopyMode values; 0 is also the value when no mode has been set.
		/// </summary>
		public const int COPY_MODE_ALL = 0;
		public const int COPY_MODE_DATE = 1;
		public const int EXT_MODE_NONE = 0;
		/// <summary>
		/// ExtMode 1 copies only the listed extensions, and 2 skips them.
		/// </summary>
		public const int EXT_MODE_1	= 1;
		public const int EXT_MODE_2	= 2;

		private string copySrcDir;
		private string copyDstDir;
		private bool subDirFlag;
		private int copyMode;
		private int extMode;
		private string extText;

		public string CopySrcDir
		{
			get{ return copySrcDir;}
			set{ copySrcDir=value;}
		}
		public string CopyDstDir
		{
			get{ return copyDstDir;}
			set{ copyDstDir=value;}
		}
		public bool SubDirFlag
		{
			get{ return subDirFlag;}
			set{ subDirFlag=value;}
		}
		public int CopyMode
		{
			get{ return copyMode;}
			set{ copyMode=value;}
		}
		public int ExtMode
		{
			get{ return extMode;}
			set{ extMode=value;}
		}
		public string ExtText
		{
			get{ return extText;}
			set{ extText=value;}
		}

		/// <summary>
		/// Rules run in order: source given and present, destination given and present, paths
		/// different, then a non-empty list for either extension mode. The two paths are compared
		/// as plain strings.
		/// </summary>
		public void Check()
		{
			if(CopySrcDir.Equals("")){
				throw new MyCopyException("コピー元ディレクトリを指定してください");
			}
			if(!Directory.Exists(CopySrcDir)){
				throw new MyCopyException("コピー元ディレクトリが存在しません");
			}
			if(CopyDstDir.Equals("")){
				throw new MyCopyException("コピー先ディレクトリを指定してください");
			}
			if(!Directory.Exists(CopyDstDir)){
				throw new MyCopyException("コピー先ディレクトリが存在しません");
			}
			if(CopySrcDir.Equals(CopyDstDir)){
				throw new MyCopyException("コピー元ディレクトリとコピー先ディレクトリが同じです");
			}
			if(ExtMode==InputInfo.EXT_MODE_1 && ExtText.Equals("")){
				throw new MyCopyException("コピー対象の拡張子を指定してください");
			}
			if(ExtMode==InputInfo.EXT_MODE_2 && ExtText.Equals("")){
				throw new MyCopyException("コピー対象外の拡張子を指定してください");
			}
		}

	}
}
