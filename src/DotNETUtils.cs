using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace MyCopyWin
{
	/// <summary>
	/// 共通ユーティリティ
	/// </summary>
	internal class DotNETUtils
	{
		/// <summary>
		/// デバッグ出力
		/// </summary>
		public static void DbgOut(string msg)
		{
			Debug.WriteLine(msg);
		}

		/// <summary>
		/// エラーメッセージを表示する
		/// </summary>
		public static void ErrMsg(string msg)
		{
			MessageBox.Show(msg,"エラー",MessageBoxButtons.OK,MessageBoxIcon.Error);
		}
	}
}
