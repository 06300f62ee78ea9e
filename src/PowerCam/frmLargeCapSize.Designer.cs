namespace PowerCam {
    partial class frmLargeCapSize {
        /// <summary>
        /// 設計工具所需的變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmLargeCapSize));
            this.lTitle = new System.Windows.Forms.Label();
            this.picHighRes = new System.Windows.Forms.PictureBox();
            this.lHighRes = new System.Windows.Forms.Label();
            this.lLowRes = new System.Windows.Forms.Label();
            this.cmdContinue = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.picLowRes = new System.Windows.Forms.PictureBox();
            this.lDrawback = new System.Windows.Forms.Label();
            this.highResImgList = new System.Windows.Forms.ImageList(this.components);
            this.lowResImgList = new System.Windows.Forms.ImageList(this.components);
            this.frameSetRes = new System.Windows.Forms.GroupBox();
            this.lStretchTip = new System.Windows.Forms.Label();
            this.optRcmdRes = new System.Windows.Forms.RadioButton();
            this.optCurrRes = new System.Windows.Forms.RadioButton();
            this.lSetRes = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picHighRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLowRes)).BeginInit();
            this.frameSetRes.SuspendLayout();
            this.SuspendLayout();
            // 
            // lTitle
            // 
            this.lTitle.Font = new System.Drawing.Font("PMingLiU", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lTitle.Location = new System.Drawing.Point(15, 13);
            this.lTitle.Name = "lTitle";
            this.lTitle.Size = new System.Drawing.Size(603, 33);
            this.lTitle.TabIndex = 0;
            this.lTitle.Text = "目前解析度過高，建議調低解析度再錄影！";
            this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // picHighRes
            // 
            this.picHighRes.BackColor = System.Drawing.Color.White;
            this.picHighRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picHighRes.Location = new System.Drawing.Point(15, 62);
            this.picHighRes.Name = "picHighRes";
            this.picHighRes.Size = new System.Drawing.Size(292, 182);
            this.picHighRes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picHighRes.TabIndex = 1;
            this.picHighRes.TabStop = false;
            // 
            // lHighRes
            // 
            this.lHighRes.Location = new System.Drawing.Point(17, 252);
            this.lHighRes.Name = "lHighRes";
            this.lHighRes.Size = new System.Drawing.Size(290, 12);
            this.lHighRes.TabIndex = 3;
            this.lHighRes.Text = "圖1.  以高解析錄製後的播放畫面 (局部)";
            this.lHighRes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lLowRes
            // 
            this.lLowRes.Location = new System.Drawing.Point(324, 252);
            this.lLowRes.Name = "lLowRes";
            this.lLowRes.Size = new System.Drawing.Size(294, 12);
            this.lLowRes.TabIndex = 4;
            this.lLowRes.Text = "圖2.  以 1024x768 錄製後的播放畫面 (局部)";
            this.lLowRes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // cmdContinue
            // 
            this.cmdContinue.Location = new System.Drawing.Point(418, 371);
            this.cmdContinue.Name = "cmdContinue";
            this.cmdContinue.Size = new System.Drawing.Size(97, 33);
            this.cmdContinue.TabIndex = 6;
            this.cmdContinue.Text = "繼續";
            this.cmdContinue.UseVisualStyleBackColor = true;
            this.cmdContinue.Click += new System.EventHandler(this.cmdContinue_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(521, 371);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(97, 33);
            this.cmdCancel.TabIndex = 7;
            this.cmdCancel.Text = "取消";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // picLowRes
            // 
            this.picLowRes.BackColor = System.Drawing.Color.White;
            this.picLowRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLowRes.Location = new System.Drawing.Point(326, 62);
            this.picLowRes.Name = "picLowRes";
            this.picLowRes.Size = new System.Drawing.Size(292, 182);
            this.picLowRes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picLowRes.TabIndex = 8;
            this.picLowRes.TabStop = false;
            // 
            // lDrawback
            // 
            this.lDrawback.ForeColor = System.Drawing.Color.Red;
            this.lDrawback.Location = new System.Drawing.Point(17, 270);
            this.lDrawback.Name = "lDrawback";
            this.lDrawback.Size = new System.Drawing.Size(290, 12);
            this.lDrawback.TabIndex = 9;
            this.lDrawback.Text = "( 缺點：文字難以辨識 )";
            this.lDrawback.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // highResImgList
            // 
            this.highResImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("highResImgList.ImageStream")));
            this.highResImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.highResImgList.Images.SetKeyName(0, "TW");
            this.highResImgList.Images.SetKeyName(1, "EN");
            this.highResImgList.Images.SetKeyName(2, "CN");
            // 
            // lowResImgList
            // 
            this.lowResImgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("lowResImgList.ImageStream")));
            this.lowResImgList.TransparentColor = System.Drawing.Color.Transparent;
            this.lowResImgList.Images.SetKeyName(0, "TW");
            this.lowResImgList.Images.SetKeyName(1, "EN");
            this.lowResImgList.Images.SetKeyName(2, "CN");
            // 
            // frameSetRes
            // 
            this.frameSetRes.Controls.Add(this.lStretchTip);
            this.frameSetRes.Controls.Add(this.optRcmdRes);
            this.frameSetRes.Controls.Add(this.optCurrRes);
            this.frameSetRes.Controls.Add(this.lSetRes);
            this.frameSetRes.Location = new System.Drawing.Point(15, 294);
            this.frameSetRes.Name = "frameSetRes";
            this.frameSetRes.Size = new System.Drawing.Size(603, 66);
            this.frameSetRes.TabIndex = 10;
            this.frameSetRes.TabStop = false;
            // 
            // lStretchTip
            // 
            this.lStretchTip.AutoSize = true;
            this.lStretchTip.ForeColor = System.Drawing.Color.Red;
            this.lStretchTip.Location = new System.Drawing.Point(134, 43);
            this.lStretchTip.Name = "lStretchTip";
            this.lStretchTip.Size = new System.Drawing.Size(266, 12);
            this.lStretchTip.TabIndex = 3;
            this.lStretchTip.Text = "* 調整後畫面可能會變形，但不影響錄影後的結果";
            // 
            // optRcmdRes
            // 
            this.optRcmdRes.AutoSize = true;
            this.optRcmdRes.Location = new System.Drawing.Point(311, 21);
            this.optRcmdRes.Name = "optRcmdRes";
            this.optRcmdRes.Size = new System.Drawing.Size(142, 16);
            this.optRcmdRes.TabIndex = 2;
            this.optRcmdRes.Text = "1024x768 (建議解析度)";
            this.optRcmdRes.UseVisualStyleBackColor = true;
            this.optRcmdRes.Click += new System.EventHandler(this.optRcmdRes_Click);
            // 
            // optCurrRes
            // 
            this.optCurrRes.AutoSize = true;
            this.optCurrRes.Checked = true;
            this.optCurrRes.Location = new System.Drawing.Point(136, 21);
            this.optCurrRes.Name = "optCurrRes";
            this.optCurrRes.Size = new System.Drawing.Size(148, 16);
            this.optCurrRes.TabIndex = 1;
            this.optCurrRes.TabStop = true;
            this.optCurrRes.Text = "1920x1080 (目前解析度)";
            this.optCurrRes.UseVisualStyleBackColor = true;
            this.optCurrRes.Click += new System.EventHandler(this.optCurrRes_Click);
            // 
            // lSetRes
            // 
            this.lSetRes.AutoSize = true;
            this.lSetRes.Location = new System.Drawing.Point(34, 24);
            this.lSetRes.Name = "lSetRes";
            this.lSetRes.Size = new System.Drawing.Size(77, 12);
            this.lSetRes.TabIndex = 0;
            this.lSetRes.Text = "調整解析度：";
            // 
            // frmLargeCapSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(633, 415);
            this.Controls.Add(this.frameSetRes);
            this.Controls.Add(this.lDrawback);
            this.Controls.Add(this.picLowRes);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdContinue);
            this.Controls.Add(this.lLowRes);
            this.Controls.Add(this.lHighRes);
            this.Controls.Add(this.picHighRes);
            this.Controls.Add(this.lTitle);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLargeCapSize";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "重要提醒！";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLargeCapSize_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.picHighRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLowRes)).EndInit();
            this.frameSetRes.ResumeLayout(false);
            this.frameSetRes.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lTitle;
        private System.Windows.Forms.PictureBox picHighRes;
        private System.Windows.Forms.Label lHighRes;
        private System.Windows.Forms.Label lLowRes;
        private System.Windows.Forms.Button cmdContinue;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.PictureBox picLowRes;
        private System.Windows.Forms.Label lDrawback;
        private System.Windows.Forms.ImageList highResImgList;
        private System.Windows.Forms.ImageList lowResImgList;
        private System.Windows.Forms.GroupBox frameSetRes;
        private System.Windows.Forms.Label lStretchTip;
        private System.Windows.Forms.RadioButton optRcmdRes;
        private System.Windows.Forms.RadioButton optCurrRes;
        private System.Windows.Forms.Label lSetRes;
    }
}
