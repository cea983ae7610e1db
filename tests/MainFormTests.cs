/*
 * Drives the real main window through Application.Run, with a WinForms timer that ticks on the UI
 * thread. While a visible RegistForm is open, the timer runs onRegist and checks again. Once none
 * is left, it runs onMain, which must close the main form so that Run returns. Regist.xml beside
 * the executable is deleted before and after each test, so the registration form comes up at
 * start.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// 画面と Regist.xml を共有する為、テストは順に実行する
[assembly: CollectionBehavior(DisableTestParallelization=true)]

namespace MyCopyWin
{
	/// <summary>
	/// 起動時の登録画面と、画面の操作
	/// </summary>
	public class MainFormTests : IDisposable
	{
		private string registPath=Application.StartupPath+"\\Regist.xml";

		public MainFormTests()
		{
			File.Delete(registPath);
		}

		public void Dispose()
		{
			File.Delete(registPath);
		}

		private static Control Find(Form form,string name)
		{
			return form.Controls.Find(name,true)[0];
		}

		private static void Click(Form form,string name)
		{
			((Button)Find(form,name)).PerformClick();
		}

		/// <summary>
		/// メイン画面を起動し、登録画面が出たら onRegist を、閉じた後に onMain を実行する
		/// </summary>
		private bool RunMain(Action<Form> onRegist,Action<Form> onMain)
		{
			MainForm mf=new MainForm();
			bool registShown=false;
			Timer timer=new Timer();
			timer.Interval=300;
			timer.Tick+=delegate{
				// The timer stops during the callback so ticks can't pile up, and restarts only
				// while the registration form is still showing.
				timer.Stop();
				Form rf=Application.OpenForms.OfType<RegistForm>().FirstOrDefault(f=>f.Visible);
				if(rf!=null){
					registShown=true;
					onRegist(rf);
					timer.Start();
				}
				else{
					onMain(mf);
				}
			};
			timer.Start();
			Application.Run(mf);
			timer.Dispose();
			return registShown;
		}

		[Fact]
		public void StartShowsRegistFormAndRegistStoresCode()
		{
			bool registShown=RunMain(rf=>{
				Find(rf,"CodeTxt").Text=" TEST-CODE ";
				Click(rf,"RegistBtn");
			},mf=>mf.Close());

			Assert.True(registShown);
			string code;
			// Reads back with the same key text as RegistForm; the spaces around the typed code
			// have been trimmed away.
			Assert.True(new CryptoDES("q;elrjfa;lf").ReadProp(out code));
			Assert.Equal("TEST-CODE",code);
		}

		[Fact]
		public void ReadPropRefusesMissingOrUndecryptableFile()
		{
			CryptoDES cd=new CryptoDES("q;elrjfa;lf");
			string code;
			Assert.False(cd.ReadProp(out code));

			// Plain text written without Encrypto can't be decrypted, so ReadProp must return
			// false rather than throw.
			cd.WriteProp("TEST-CODE");
			Assert.False(cd.ReadProp(out code));
		}

		[Fact]
		public void ExtRadiosEnableAndClearTextAndCancelExits()
		{
			bool ext1Enabled=false,ext2Enabled=false,ext1Cleared=false,noneDisabled=false;
			RunMain(rf=>Click(rf,"CancelBtn"),mf=>{
				Find(mf,"Ext1Rdo").Select();
				ext1Enabled=Find(mf,"Ext1Txt").Enabled;
				Find(mf,"Ext1Txt").Text="txt";
				Find(mf,"Ext2Rdo").Select();
				ext2Enabled=Find(mf,"Ext2Txt").Enabled && !Find(mf,"Ext1Txt").Enabled;
				// Choosing Ext2Rdo is expected to clear the text of Ext1Txt and disable it.
				ext1Cleared=Find(mf,"Ext1Txt").Text=="";
				Find(mf,"ExtNoneRdo").Select();
				noneDisabled=!Find(mf,"Ext1Txt").Enabled && !Find(mf,"Ext2Txt").Enabled;
				Click(mf,"CancelBtn");
			});

			Assert.True(ext1Enabled);
			Assert.True(ext2Enabled);
			Assert.True(ext1Cleared);
			Assert.True(noneDisabled);
		}
	}
}
