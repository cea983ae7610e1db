/*
 * Copies every file under a source folder to the same relative path under a destination folder,
 * taking all its settings from the InputInfo given to the constructor. Exec lists the files once,
 * recursing into subfolders only if asked. For each file it builds the destination path and
 * creates that folder. It then clears one copy flag if the date rule or the extension filter
 * rejects the file. Files that pass are copied with overwrite, and CheckExt supplies the extension
 * test for both filter modes.
 */
using System;
using System.IO;

namespace MyCopyWin
{
	/// <summary>
	/// ディレクトリのコピー
	/// </summary>
	internal class CopyDir
	{
		private InputInfo inputInfo;

		public CopyDir(InputInfo ii)
		{
			inputInfo=ii;
		}

		public void Exec()
		{
			// 入力情報
			string srcDir=inputInfo.CopySrcDir;
			string dstDir=inputInfo.CopyDstDir;
			int copyMode=inputInfo.CopyMode;
			int extMode=inputInfo.ExtMode;
			// Used to cut off the source prefix: with source "C:\a" and file "C:\a\sub\x.txt", the
			// remainder "\sub\x.txt" is trimmed to "sub\x.txt" and combined into "D:\b\sub\x.txt".
			int srcDirLen=srcDir.Length;

			// コピー対象の拡張子
			string[] extArray=new string[0];

			if(!inputInfo.ExtText.Equals("")){
				extArray=inputInfo.ExtText.Split(' ');
				for(int i=0,n=extArray.Length;i<n;i++){
					// Entries are stored lower-cased with a leading dot, so "TXT ini" becomes
					// ".txt" and ".ini", the form Path.GetExtension returns.
					extArray[i]='.'+extArray[i].ToLower();
				}
			}

			// 指定ディレクトリに対してサブディレクトリを含めるかどうか
			SearchOption op;
			if(inputInfo.SubDirFlag){
				op=SearchOption.AllDirectories;
			}
			else{
				op=SearchOption.TopDirectoryOnly;
			}

			// ソースディレクトリ配下の全ファイルについて
			foreach(string srcFile in Directory.GetFiles(srcDir,"*.*",op)){
				bool copyFlag=true;
				
				string cpSrcFile=srcFile;
				string cpDstFile=Path.Combine(dstDir,srcFile.Substring(srcDirLen).TrimStart(Path.DirectorySeparatorChar,Path.AltDirectorySeparatorChar));
				string dstFileDir=Path.GetDirectoryName(cpDstFile);
				
				// The folder is created before the filters run, so it appears even when the file
				// is then skipped.
				if(!Directory.Exists(dstFileDir)){
					Directory.CreateDirectory(dstFileDir);
				}

				DotNETUtils.DbgOut(cpSrcFile);
				DotNETUtils.DbgOut(cpDstFile);

				if(copyMode==InputInfo.COPY_MODE_DATE){
					// 日付の新しいファイルのみコピー	
					if(File.Exists(cpDstFile)){
						DateTime srcDate=File.GetLastWriteTime(cpSrcFile);
						DateTime dstDate=File.GetLastWriteTime(cpDstFile);
						DotNETUtils.DbgOut(srcDate.ToString());
						DotNETUtils.DbgOut(dstDate.ToString());
						// Equal timestamps count as not newer, so only a strictly newer source
						// overwrites; a missing destination file is always copied.
						if(DateTime.Compare(srcDate,dstDate)<=0){
							// 日付が新しくない為コピーしない
							copyFlag=false;
						}
					}
				}

				// 指定拡張子と同じかどうかの結果
				bool checkExtRet;

				// 指定拡張子の場合はその拡張子のみコピー
				if(extMode==InputInfo.EXT_MODE_1){
					string ext=Path.GetExtension(srcFile);
					checkExtRet=CheckExt(extArray,ext);
					if(!checkExtRet){
						copyFlag=false;
					}
				}

				// 指定拡張子を除く場合はその拡張子はコピーしない
				if(extMode==InputInfo.EXT_MODE_2){
					string ext=Path.GetExtension(srcFile);
					checkExtRet=CheckExt(extArray,ext);
					if(checkExtRet){
						copyFlag=false;
					}
				}

				if(copyFlag){
					DotNETUtils.DbgOut(cpSrcFile+" => "+cpDstFile);
					// Overwrite is true, so an existing destination file is replaced whenever the
					// filters let the file through.
					File.Copy(cpSrcFile,cpDstFile,true);
				}
			}
		}

		/// <summary>
		/// 拡張子がextArray配列にあるかチェックする
		/// </summary>
		/// <param name="extArray"></param>
		/// <param name="ext"></param>
		/// <returns></returns>
		private bool CheckExt(string[] extArray,string ext)
		{
			for(int i=0,n=extArray.Length;i<n;i++){
				// The file's extension is lower-cased here and the entries were lower-cased when
				// built, so the match ignores case; an empty array yields false.
				if(ext.ToLower().Equals(extArray[i])){
					return true;
				}
			}
			return false;
		}
	}
}
