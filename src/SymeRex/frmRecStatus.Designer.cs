namespace SymeRex
{
    partial class frmRecStatus
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelRecTime;
        private System.Windows.Forms.Timer timerClock;
        private System.Windows.Forms.Timer timerFocus;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.labelRecTime = new System.Windows.Forms.Label();
            this.timerClock = new System.Windows.Forms.Timer(this.components);
            this.timerFocus = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();

            // 
            // labelRecTime
            // 
            this.labelRecTime.AutoSize = true;
            this.labelRecTime.ForeColor = System.Drawing.Color.Red;
            this.labelRecTime.Location = new System.Drawing.Point(1, 1);
            this.labelRecTime.Margin = new System.Windows.Forms.Padding(0);
            this.labelRecTime.Name = "labelRecTime";
            this.labelRecTime.Size = new System.Drawing.Size(67, 12);
            this.labelRecTime.TabIndex = 0;
            this.labelRecTime.Text = "REC 0:00:00";
            this.labelRecTime.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelRecTime.Visible = false;

            // 
            // timerClock
            // 
            this.timerClock.Interval = 500;
            this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);

            // 
            // timerFocus
            // 
            this.timerFocus.Interval = 450;
            this.timerFocus.Tick += new System.EventHandler(this.timerFocus_Tick);

            // 
            // frmRecStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.ClientSize = new System.Drawing.Size(69, 16);
            this.Controls.Add(this.labelRecTime);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmRecStatus";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmRecStatus_FormClosing);
            this.Load += new System.EventHandler(this.frmRecStatus_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
