/*
 * The registration dialog trims the typed code, passes it through CryptoDES.Encrypto, stores the
 * result with WriteProp and then closes; Cancel closes it without storing anything.
 */
using System;
using System.Windows.Forms;

namespace MyCopyWin
{
	/// <summary>
	/// 登録画面
	/// </summary>
	public class RegistForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox CodeTxt;
		private System.Windows.Forms.Button RegistBtn;
		private System.Windows.Forms.Button CancelBtn;

		public RegistForm()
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
			this.CodeTxt=new System.Windows.Forms.TextBox();
			this.RegistBtn=new System.Windows.Forms.Button();
			this.CancelBtn=new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize=true;
			this.label1.Location=new System.Drawing.Point(11, 8);
			this.label1.Name="label1";
			this.label1.Size=new System.Drawing.Size(95, 12);
			this.label1.TabIndex=0;
			this.label1.Text="登録コードを入力してください:";
			// 
			// CodeTxt
			// 
			this.CodeTxt.Location=new System.Drawing.Point(25, 28);
			this.CodeTxt.Name="CodeTxt";
			this.CodeTxt.Size=new System.Drawing.Size(260, 19);
			this.CodeTxt.TabIndex=1;
			// 
			// RegistBtn
			// 
			this.RegistBtn.Location=new System.Drawing.Point(60, 62);
			this.RegistBtn.Name="RegistBtn";
			this.RegistBtn.Size=new System.Drawing.Size(75, 23);
			this.RegistBtn.TabIndex=2;
			this.RegistBtn.Text="登録";
			this.RegistBtn.UseVisualStyleBackColor=true;
			this.RegistBtn.Click+=new System.EventHandler(this.RegistBtn_Click);
			// 
			// CancelBtn
			// 
			this.CancelBtn.Location=new System.Drawing.Point(170, 62);
			this.CancelBtn.Name="CancelBtn";
			this.CancelBtn.Size=new System.Drawing.Size(75, 23);
			this.CancelBtn.TabIndex=3;
			this.CancelBtn.Text="キャンセル";
			this.CancelBtn.UseVisualStyleBackColor=true;
			this.CancelBtn.Click+=new System.EventHandler(this.CancelBtn_Click);
			// 
			// RegistForm
			// 
			this.AutoScaleDimensions=new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode=System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize=new System.Drawing.Size(310, 97);
			this.Controls.Add(this.CancelBtn);
			this.Controls.Add(this.RegistBtn);
			this.Controls.Add(this.CodeTxt);
			this.Controls.Add(this.label1);
			this.Name="RegistForm";
			this.Text="登録";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void RegistBtn_Click(object sender, System.EventArgs e)
		{
			try{
				// The tests read the stored code back with this same key text, so the two must
				// stay identical.
				CryptoDES cd=new CryptoDES("q;elrjfa;lf");
				cd.WriteProp(cd.Encrypto(CodeTxt.Text.Trim()));
				Close();
			}
			catch(Exception ee){
				DotNETUtils.ErrMsg(ee.Message);
			}
		}

		private void CancelBtn_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
