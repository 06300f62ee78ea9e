/*
 * Shows a borderless, maximized black screen with a centered message, pushes itself above all
 * other windows and closes after about three seconds. Load sets the topmost z-order, centers and
 * localizes the label, then starts the timer; the first tick stops the timer and closes the form.
 * FormClosing also stops the timer, so closing the form any other way leaves no pending tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SymeRex
{
    /// <summary>
    /// frmTopmost 的摘要描述。
    /// </summary>
	public class frmTopmost : System.Windows.Forms.Form
	{
		System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Drives the self-close: it is enabled last in Load and disabled both on its own tick and
		/// on closing.
		/// </summary>
		private System.Windows.Forms.Timer tmrUnload;
		private Label label1;

		#region 建構函式與解構函式

		/// <summary>
		/// 解構函式
		/// </summary>
		protected override void Dispose ( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose ();
			}
			base.Dispose ( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
		/// 這個方法的內容。
		/// </summary>
		private void InitializeComponent ()
		{
			this.tmrUnload = new System.Windows.Forms.Timer();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// tmrUnload
			// 
			this.tmrUnload.Interval = 3000;
			this.tmrUnload.Tick += new System.EventHandler(this.tmrUnload_Tick);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Font = new System.Drawing.Font("Microsoft JhengHei", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
			this.label1.ForeColor = System.Drawing.Color.White;
			this.label1.Location = new System.Drawing.Point(29, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 19);
			this.label1.TabIndex = 0;
			this.label1.Text = "開始播放投影片 ...";
			// 
			// frmTopmost
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(310, 262);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "frmTopmost";
			this.ShowInTaskbar = false;
			this.Text = "frmTopmost";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmTopmost_FormClosing);
			this.Load += new System.EventHandler(this.frmTopmost_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// 建構函式。
		/// </summary>
		public frmTopmost()
		{
			//
			// Windows Form 設計工具支援的必要項目
			//
			InitializeComponent ();
		}
		#endregion

		private void frmTopmost_Load(object sender, System.EventArgs e)
		{
			// -1 is the Win32 HWND_TOPMOST insert-after value.
			System.IntPtr	hWndTopmost	= new System.IntPtr ( -1 );

			// NOMOVE and NOSIZE make Windows ignore the zero position and size arguments, so only
			// the z-order changes.
			PowerCam.WinApi.SetWindowPos ( this.Handle  , hWndTopmost   , 0  , 0  , 0 , 0 ,(uint) ( PowerCam.WinApi.SetWinPos.SWP_NOMOVE | PowerCam.WinApi.SetWinPos.SWP_NOSIZE  ));

			// Centers the label on the primary monitor: at 1920x1080 with a 130x19 label, Top is
			// 540 - 9 = 531 and Left is 960 - 65 = 895, because integer division truncates.
			label1.Top = SystemInformation.PrimaryMonitorSize.Height / 2 - label1.Height/2;
			label1.Left = SystemInformation.PrimaryMonitorSize.Width / 2 - label1.Width/2;
			// "CHT" is the Windows code for Traditional Chinese; every other culture gets the
			// English text.
			if(System.Globalization.CultureInfo.CurrentCulture.ThreeLetterWindowsLanguageName == "CHT")
			{
				label1.Text = "開始播放投影片 ...";
			}
			else
			{
				label1.Text = "Starting Slide Show ...";
			}
			tmrUnload.Enabled = true;
		}

		private void tmrUnload_Tick(object sender, System.EventArgs e)
		{
			// Disabling the timer first keeps a second tick from calling Close again while the
			// form is closing.
			tmrUnload.Enabled = false;
			Close();
		}

		private void frmTopmost_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			tmrUnload.Enabled = false;
		}
	}
}
