/*
 * Saves one set of copy settings to an XML file and reads it back. WriteProp puts the six
 * InputInfo values into a one-row "init" table and writes it in Shift_JIS, and ReadProp reverses
 * the steps, so ReadProp expects a file written by WriteProp.
 */
using System;
using System.IO;
using System.Text;
using System.Data;

namespace MyCopyWin
{
	/// <summary>
	/// 設定ファイルの保存と読込み
	/// </summary>
	internal class Prop
	{
		private string fileName;

		public Prop(string _fileName)
		{
			fileName=_fileName;
		}

		public void WriteProp(InputInfo ii)
		{
			DataSet ds=new DataSet("properties");
			DataTable init=ds.Tables.Add("init");
			init.Columns.Add("CopySrcDir",Type.GetType("System.String"));
			init.Columns.Add("CopyDstDir",Type.GetType("System.String"));
			init.Columns.Add("SubDirFlag",Type.GetType("System.Boolean"));
			init.Columns.Add("CopyMode",Type.GetType("System.Int32"));
			init.Columns.Add("ExtMode",Type.GetType("System.Int32"));
			init.Columns.Add("ExtText",Type.GetType("System.String"));

			init.Rows.Add(new object[]{ii.CopySrcDir,ii.CopyDstDir,ii.SubDirFlag,ii.CopyMode,ii.ExtMode,ii.ExtText});

			// Append is false, so an existing file is replaced; ReadProp must open it with the
			// same Shift_JIS encoding.
			StreamWriter wr=new StreamWriter(fileName,false,Encoding.GetEncoding("Shift_JIS"));

			// 書き出し時にXML宣言文が出力されないので強制的に出力する
			wr.WriteLine(@"<?xml version=""1.0"" encoding=""shift_jis""?>");
			ds.WriteXml(wr);
			wr.Close();
		}

		public InputInfo ReadProp()
		{
			DataSet ds=new DataSet("properties");

			StreamReader rd=new StreamReader(fileName,Encoding.GetEncoding("Shift_JIS"));
			// XML宣言文は無視する必要がある
			rd.ReadLine();
			ds.ReadXml(rd);
			rd.Close();
			// Only the first row is used; a file with no "init" table or no row throws here.
			DataRow row=ds.Tables["init"].Rows[0];

			// 文字列の為ToStringで取得して変換する
			InputInfo ii=new InputInfo();
			ii.CopySrcDir=row["CopySrcDir"].ToString();
			ii.CopyDstDir=row["CopyDstDir"].ToString();
			// Convert turns the stored text, such as "True" or "2", back into its type; any other
			// text throws FormatException.
			ii.SubDirFlag=Convert.ToBoolean(row["SubDirFlag"].ToString());
			ii.CopyMode=Convert.ToInt32(row["CopyMode"].ToString());
			ii.ExtMode=Convert.ToInt32(row["ExtMode"].ToString());
			ii.ExtText=row["ExtText"].ToString();
			return ii;
		}
	}
}
