/*
 * Main window that turns control values into an InputInfo, validates it and runs CopyDir, exiting
 * after a successful copy. The save and load buttons pass settings through Prop, and PutInput puts
 * loaded settings back into the controls. When first shown, it reads the registration file with
 * CryptoDES and opens RegistForm as a modal dialog unless the expected code is found. Focus
 * handlers on the extension radio buttons keep only the matching text box enabled.
 */
using System;
using System.Windows.Forms;

namespace MyCopyWin
{
	/// <summary>
	/// メイン画面
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox CopySrcTxt;
		private System.Windows.Forms.TextBox CopyDstTxt;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button CopySrcBtn;
		private System.Windows.Forms.Button CopyDstBtn;
		private System.Windows.Forms.Button OkBtn;
		private System.Windows.Forms.Button CancelBtn;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton CopyAllRdo;
		private System.Windows.Forms.RadioButton CopyDateRdo;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.TextBox Ext1Txt;
		private System.Windows.Forms.RadioButton Ext2Rdo;
		private System.Windows.Forms.RadioButton Ext1Rdo;
		private System.Windows.Forms.RadioButton ExtNoneRdo;
		private System.Windows.Forms.Button SaveBtn;
		private System.Windows.Forms.Button LoadBtn;
		private System.Windows.Forms.TextBox Ext2Txt;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialogSrc;
		private System.Windows.Forms.CheckBox SubDirChk;
		private System.Windows.Forms.FolderBrowserDialog FolderBrowserDialogDst;
		private System.Windows.Forms.SaveFileDialog SaveFileDialog1;
		private System.Windows.Forms.OpenFileDialog OpenFileDialog1;

		public MainForm()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}
		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Releases the designer's component container only when called through Dispose, not
			// from a finalizer.
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows フォーム デザイナで生成されたコード 
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.label1=new System.Windows.Forms.Label();
			this.CopySrcTxt=new System.Windows.Forms.TextBox();
			this.CopyDstTxt=new System.Windows.Forms.TextBox();
			this.label2=new System.Windows.Forms.Label();
			this.CopySrcBtn=new System.Windows.Forms.Button();
			this.CopyDstBtn=new System.Windows.Forms.Button();
			this.OkBtn=new System.Windows.Forms.Button();
			this.CancelBtn=new System.Windows.Forms.Button();
			this.groupBox1=new System.Windows.Forms.GroupBox();
			this.CopyDateRdo=new System.Windows.Forms.RadioButton();
			this.CopyAllRdo=new System.Windows.Forms.RadioButton();
			this.groupBox2=new System.Windows.Forms.GroupBox();
			this.Ext2Txt=new System.Windows.Forms.TextBox();
			this.Ext1Txt=new System.Windows.Forms.TextBox();
			this.Ext2Rdo=new System.Windows.Forms.RadioButton();
			this.Ext1Rdo=new System.Windows.Forms.RadioButton();
			this.ExtNoneRdo=new System.Windows.Forms.RadioButton();
			this.SaveBtn=new System.Windows.Forms.Button();
			this.LoadBtn=new System.Windows.Forms.Button();
			this.FolderBrowserDialogSrc=new System.Windows.Forms.FolderBrowserDialog();
			this.SubDirChk=new System.Windows.Forms.CheckBox();
			this.FolderBrowserDialogDst=new System.Windows.Forms.FolderBrowserDialog();
			this.SaveFileDialog1=new System.Windows.Forms.SaveFileDialog();
			this.OpenFileDialog1=new System.Windows.Forms.OpenFileDialog();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize=true;
			this.label1.Location=new System.Drawing.Point(11, 8);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(95, 12);
			this.label1.TabIndex=0;
			this.label1.Text="コピー元ディレクトリ:";
			// 
			// CopySrcTxt
			// 
			this.CopySrcTxt.Location=new System.Drawing.Point(25, 28);
			this.CopySrcTxt.Name="CopySrcTxt";
			this.CopySrcTxt.Size=new System.Drawing.Size(406, 19);
			this.CopySrcTxt.TabIndex=1;
			// 
			// CopyDstTxt
			// 
			this.CopyDstTxt.Location=new System.Drawing.Point(25, 81);
			this.CopyDstTxt.Name="CopyDstTxt";
			this.CopyDstTxt.Size=new System.Drawing.Size(406, 19);
			this.CopyDstTxt.TabIndex=4;
			// 
			// label2
			// 
			this.label2.AutoSize=true;
			this.label2.Location=new System.Drawing.Point(11, 61);
			this.label2.Name="label2";
			this.label2.Size=new System.Drawing.Size(95, 12);
			this.label2.TabIndex=3;
			this.label2.Text="コピー先ディレクトリ:";
			// 
			// CopySrcBtn
			// 
			this.CopySrcBtn.Location=new System.Drawing.Point(441, 25);
			this.CopySrcBtn.Name="CopySrcBtn";
			this.CopySrcBtn.Size=new System.Drawing.Size(75, 23);
			this.CopySrcBtn.TabIndex=2;
			this.CopySrcBtn.Text="Browse...";
			this.CopySrcBtn.UseVisualStyleBackColor=true;
			this.CopySrcBtn.Click+=new System.EventHandler(this.CopySrcBtn_Click);
			// 
			// CopyDstBtn
			// 
			this.CopyDstBtn.Location=new System.Drawing.Point(441, 80);
			this.CopyDstBtn.Name="CopyDstBtn";
			this.CopyDstBtn.Size=new System.Drawing.Size(75, 23);
			this.CopyDstBtn.TabIndex=5;
			this.CopyDstBtn.Text="Browse...";
			this.CopyDstBtn.UseVisualStyleBackColor=true;
			this.CopyDstBtn.Click+=new System.EventHandler(this.CopyDstBtn_Click);
			// 
			// OkBtn
			// 
			this.OkBtn.Location=new System.Drawing.Point(157, 354);
			this.OkBtn.Name="OkBtn";
			this.OkBtn.Size=new System.Drawing.Size(75, 23);
			this.OkBtn.TabIndex=11;
			this.OkBtn.Text="実行";
			this.OkBtn.UseVisualStyleBackColor=true;
			this.OkBtn.Click+=new System.EventHandler(this.OkBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location=new System.Drawing.Point(295, 354);
			this.CancelBtn.Name="CancelBtn";
			this.CancelBtn.Size=new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex=12;
			this.CancelBtn.Text="キャンセル";
			this.CancelBtn.UseVisualStyleBackColor=true;
			this.CancelBtn.Click+=new System.EventHandler(this.CancelBtn_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.CopyDateRdo);
			this.groupBox1.Controls.Add(this.CopyAllRdo);
			this.groupBox1.Location=new System.Drawing.Point(15, 132);
			this.groupBox1.Name="groupBox1";
			this.groupBox1.Size=new System.Drawing.Size(500, 63);
			this.groupBox1.TabIndex=7;
			this.groupBox1.TabStop=false;
			this.groupBox1.Text="コピー条件";
			// 
			// CopyDateRdo
			// 
			this.CopyDateRdo.AutoSize=true;
			this.CopyDateRdo.Checked=true;
			this.CopyDateRdo.Location=new System.Drawing.Point(18, 39);
			this.CopyDateRdo.Name="CopyDateRdo";
			this.CopyDateRdo.Size=new System.Drawing.Size(288, 16);
			this.CopyDateRdo.TabIndex=1;
			this.CopyDateRdo.TabStop=true;
			this.CopyDateRdo.Text="日付の新しいファイルをコピー (存在しないファイルを含む)";
			this.CopyDateRdo.UseVisualStyleBackColor=true;
			// 
			// CopyAllRdo
			// 
			this.CopyAllRdo.AutoSize=true;
			this.CopyAllRdo.Location=new System.Drawing.Point(18, 17);
			this.CopyAllRdo.Name="CopyAllRdo";
			this.CopyAllRdo.Size=new System.Drawing.Size(79, 16);
			this.CopyAllRdo.TabIndex=0;
			this.CopyAllRdo.Text="すべてコピー";
			this.CopyAllRdo.UseVisualStyleBackColor=true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.Ext2Txt);
			this.groupBox2.Controls.Add(this.Ext1Txt);
			this.groupBox2.Controls.Add(this.Ext2Rdo);
			this.groupBox2.Controls.Add(this.Ext1Rdo);
			this.groupBox2.Controls.Add(this.ExtNoneRdo);
			this.groupBox2.Location=new System.Drawing.Point(15, 204);
			this.groupBox2.Name="groupBox2";
			this.groupBox2.Size=new System.Drawing.Size(500, 97);
			this.groupBox2.TabIndex=8;
			this.groupBox2.TabStop=false;
			this.groupBox2.Text="拡張子";
			// 
			// Ext2Txt
			// 
			this.Ext2Txt.Enabled=false;
			this.Ext2Txt.Location=new System.Drawing.Point(281, 70);
			this.Ext2Txt.Name="Ext2Txt";
			this.Ext2Txt.Size=new System.Drawing.Size(213, 19);
			this.Ext2Txt.TabIndex=4;
			// 
			// Ext1Txt
			// 
			this.Ext1Txt.Enabled=false;
			this.Ext1Txt.Location=new System.Drawing.Point(281, 45);
			this.Ext1Txt.Name="Ext1Txt";
			this.Ext1Txt.Size=new System.Drawing.Size(213, 19);
			this.Ext1Txt.TabIndex=3;
			// 
			// Ext2Rdo
			// 
			this.Ext2Rdo.AutoSize=true;
			this.Ext2Rdo.Location=new System.Drawing.Point(18, 72);
			this.Ext2Rdo.Name="Ext2Rdo";
			this.Ext2Rdo.Size=new System.Drawing.Size(248, 16);
			this.Ext2Rdo.TabIndex=2;
			this.Ext2Rdo.Text="指定した拡張子のファイルは除く (例 : bak tmp)";
			this.Ext2Rdo.UseVisualStyleBackColor=true;
			this.Ext2Rdo.Enter+=new System.EventHandler(this.Ext2Rdo_Enter);
			// 
			// Ext1Rdo
			// 
			this.Ext1Rdo.AutoSize=true;
			this.Ext1Rdo.Location=new System.Drawing.Point(18, 46);
			this.Ext1Rdo.Name="Ext1Rdo";
			this.Ext1Rdo.Size=new System.Drawing.Size(257, 16);
			this.Ext1Rdo.TabIndex=1;
			this.Ext1Rdo.Text="指定した拡張子のファイルのみコピー (例 : txt ini)";
			this.Ext1Rdo.UseVisualStyleBackColor=true;
			this.Ext1Rdo.Enter+=new System.EventHandler(this.Ext1Rdo_Enter);
			// 
			// ExtNoneRdo
			// 
			this.ExtNoneRdo.AutoSize=true;
			this.ExtNoneRdo.Checked=true;
			this.ExtNoneRdo.Location=new System.Drawing.Point(18, 24);
			this.ExtNoneRdo.Name="ExtNoneRdo";
			this.ExtNoneRdo.Size=new System.Drawing.Size(102, 16);
			this.ExtNoneRdo.TabIndex=0;
			this.ExtNoneRdo.TabStop=true;
			this.ExtNoneRdo.Text="拡張子指定なし";
			this.ExtNoneRdo.UseVisualStyleBackColor=true;
			this.ExtNoneRdo.Enter+=new System.EventHandler(this.ExtNoneRdo_Enter);
			// 
			// SaveBtn
			// 
			this.SaveBtn.Location=new System.Drawing.Point(136, 319);
			this.SaveBtn.Name="SaveBtn";
			this.SaveBtn.Size=new System.Drawing.Size(112, 23);
			this.SaveBtn.TabIndex=9;
			this.SaveBtn.Text="設定を保存...";
			this.SaveBtn.UseVisualStyleBackColor=true;
			this.SaveBtn.Click+=new System.EventHandler(this.SaveBtn_Click);
			// 
			// LoadBtn
			// 
			this.LoadBtn.Location=new System.Drawing.Point(279, 319);
			this.LoadBtn.Name="LoadBtn";
			this.LoadBtn.Size=new System.Drawing.Size(112, 23);
			this.LoadBtn.TabIndex=10;
			this.LoadBtn.Text="設定を読込み...";
			this.LoadBtn.UseVisualStyleBackColor=true;
			this.LoadBtn.Click+=new System.EventHandler(this.LoadBtn_Click);
			// 
			// SubDirChk
			// 
			this.SubDirChk.AutoSize=true;
			this.SubDirChk.Location=new System.Drawing.Point(15, 110);
			this.SubDirChk.Name="SubDirChk";
			this.SubDirChk.Size=new System.Drawing.Size(123, 16);
			this.SubDirChk.TabIndex=6;
			this.SubDirChk.Text="サブディレクトリも含む";
			this.SubDirChk.UseVisualStyleBackColor=true;
			// 
			// OpenFileDialog1
			// 
			this.OpenFileDialog1.FileName="openFileDialog1";
			// 
			// MainForm
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(527, 385);
			this.Controls.Add(this.SubDirChk);
			this.Controls.Add(this.LoadBtn);
			this.Controls.Add(this.SaveBtn);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.OkBtn);
			this.Controls.Add(this.CopyDstBtn);
			this.Controls.Add(this.CopySrcBtn);
			this.Controls.Add(this.CopyDstTxt);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.CopySrcTxt);
			this.Controls.Add(this.label1);
			this.Name="MainForm";
			this.Text="MyCopy";
			this.Shown+=new System.EventHandler(this.MainForm_Shown);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// GetInput runs outside the try, so the handlers below cover only checking and copying.
		/// </summary>
		private void OkBtn_Click(object sender,System.EventArgs e)
		{
			InputInfo ii=GetInput();
			try{
				CheckInput(ii);
				CopyDir cd=new CopyDir(ii);
				cd.Exec();
				Application.Exit();
			}
			catch(MyCopyException ee){
				// A validation failure leaves the window open for the user to correct the input;
				// any other error shows its message and then ends the program.
				DotNETUtils.ErrMsg(ee.Message);
			}
			catch(Exception ee){
				DotNETUtils.ErrMsg(ee.Message);
				Application.Exit();
			}
		}

		private void CopySrcBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult ret=FolderBrowserDialogSrc.ShowDialog();
			if(ret==DialogResult.OK){
				string folder=FolderBrowserDialogSrc.SelectedPath;
				CopySrcTxt.Text=folder;
			}
		}

		private void CopyDstBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult ret=FolderBrowserDialogDst.ShowDialog();
			if(ret==DialogResult.OK){
				string folder=FolderBrowserDialogDst.SelectedPath;
				CopyDstTxt.Text=folder;
			}
		}

		/// <summary>
		/// Throws MyCopyException at the first invalid setting; see InputInfo.Check.
		/// </summary>
		private void CheckInput(InputInfo ii)
		{
			ii.Check();
		}

		private void SaveBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult ret=SaveFileDialog1.ShowDialog();
			if(ret==DialogResult.OK){
				try{
					string fileName=SaveFileDialog1.FileName;
					Prop prop=new Prop(fileName);
					InputInfo ii=GetInput();
					prop.WriteProp(ii);
				}
				catch(Exception ee){
					DotNETUtils.ErrMsg(ee.Message);
				}
			}
		}

		private void LoadBtn_Click(object sender, System.EventArgs e)
		{
			DialogResult ret=OpenFileDialog1.ShowDialog();
			if(ret==DialogResult.OK){
				try{
					string fileName=OpenFileDialog1.FileName;
					Prop prop=new Prop(fileName);
					InputInfo ii=prop.ReadProp();
					PutInput(ii);
				}
				catch(Exception ee){
					DotNETUtils.ErrMsg(ee.Message);
				}
			}
		}

		private InputInfo GetInput()
		{
			InputInfo ii=new InputInfo();
			ii.CopySrcDir=CopySrcTxt.Text.Trim();
			ii.CopyDstDir=CopyDstTxt.Text.Trim();
			ii.SubDirFlag=SubDirChk.Checked;
			// Preset to empty so the no-extension mode carries no list; below, only the text box
			// of the selected mode is read.
			ii.ExtText="";

			// If neither radio button is checked, CopyMode keeps its default of 0, which is
			// COPY_MODE_ALL.
			if(CopyAllRdo.Checked){
				ii.CopyMode=InputInfo.COPY_MODE_ALL;
			}
			else if(CopyDateRdo.Checked){
				ii.CopyMode=InputInfo.COPY_MODE_DATE;
			}

			if(ExtNoneRdo.Checked){
				ii.ExtMode=InputInfo.EXT_MODE_NONE;
			}
			else if(Ext1Rdo.Checked){
				ii.ExtMode=InputInfo.EXT_MODE_1;
				ii.ExtText=Ext1Txt.Text.Trim();
			}
			else if(Ext2Rdo.Checked){
				ii.ExtMode=InputInfo.EXT_MODE_2;
				ii.ExtText=Ext2Txt.Text.Trim();
			}
			return ii;
		}

		private void PutInput(InputInfo ii)
		{
			CopySrcTxt.Text=ii.CopySrcDir;
			CopyDstTxt.Text=ii.CopyDstDir;
			SubDirChk.Checked=ii.SubDirFlag;

			// An unknown mode value leaves the radio buttons as they were.
			if(ii.CopyMode==InputInfo.COPY_MODE_ALL){
				CopyAllRdo.Checked=true;
			}
			else if(ii.CopyMode==InputInfo.COPY_MODE_DATE){
				CopyDateRdo.Checked=true;
			}

			if(ii.ExtMode==InputInfo.EXT_MODE_NONE){
				ExtNoneRdo.Checked=true;
				Ext1Txt.Text="";
				Ext2Txt.Text="";
			}
			else if(ii.ExtMode==InputInfo.EXT_MODE_1){
				Ext1Rdo.Checked=true;
				Ext1Txt.Text=ii.ExtText;
				Ext2Txt.Text="";
			}
			else if(ii.ExtMode==InputInfo.EXT_MODE_2){
				Ext2Rdo.Checked=true;
				Ext1Txt.Text="";
				Ext2Txt.Text=ii.ExtText;
			}
			// Setting Checked in code does not give focus, so the Enter handlers do not fire; the
			// text boxes are enabled here instead.
			Ext1Txt.Enabled=Ext1Rdo.Checked;
			Ext2Txt.Enabled=Ext2Rdo.Checked;
		}

		private void MainForm_Shown(object sender, System.EventArgs e)
		{
			CryptoDES cd=new CryptoDES("q;elrjfa;lf");
			string code="";
			bool regist=false;
			try{
				// A read error is shown and leaves regist false, so the dialog below still opens.
				regist=cd.ReadProp(out code);
			}
			catch(Exception ee){
				DotNETUtils.ErrMsg(ee.Message);
			}
			// The dialog opens when the file is absent, unreadable or undecryptable, or holds a
			// different code.
			if(!regist || !code.Equals("MyCopy-0001")){
				RegistForm rf=new RegistForm();
				rf.ShowDialog();
			}
		}

		/// <summary>
		/// Enter fires when the radio button gains focus by click or keyboard; clearing the other
		/// boxes keeps lists from modes not in use from lingering.
		/// </summary>
		private void ExtNoneRdo_Enter(object sender, System.EventArgs e)
		{
			Ext1Txt.Enabled=false;
			Ext1Txt.Text="";
			Ext2Txt.Enabled=false;
			Ext2Txt.Text="";
		}

		private void Ext1Rdo_Enter(object sender, System.EventArgs e)
		{
			Ext2Txt.Enabled=false;
			Ext2Txt.Text="";
			Ext1Txt.Enabled=true;
		}

		private void Ext2Rdo_Enter(object sender, System.EventArgs e)
		{
			Ext1Txt.Enabled=false;
			Ext1Txt.Text="";
			Ext2Txt.Enabled=true;
		}
	}
}
