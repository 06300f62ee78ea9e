namespace PowerCam {
    partial class frmRegister {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.lProduct = new System.Windows.Forms.Label();
            this.lRegTo = new System.Windows.Forms.Label();
            this.lOrganization = new System.Windows.Forms.Label();
            this.cmdClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lProduct
            // 
            this.lProduct.AutoSize = true;
            this.lProduct.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lProduct.Location = new System.Drawing.Point(15, 13);
            this.lProduct.Name = "lProduct";
            this.lProduct.TabIndex = 0;
            this.lProduct.Text = "EverCam";
            // 
            // lRegTo
            // 
            this.lRegTo.AutoSize = true;
            this.lRegTo.Location = new System.Drawing.Point(15, 48);
            this.lRegTo.Name = "lRegTo";
            this.lRegTo.TabIndex = 1;
            this.lRegTo.Text = "This copy is registered to:";
            // 
            // lOrganization
            // 
            this.lOrganization.AutoSize = true;
            this.lOrganization.Location = new System.Drawing.Point(30, 68);
            this.lOrganization.Name = "lOrganization";
            this.lOrganization.TabIndex = 2;
            this.lOrganization.Text = "";
            // 
            // cmdClose
            // 
            this.cmdClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cmdClose.Location = new System.Drawing.Point(188, 92);
            this.cmdClose.Name = "cmdClose";
            this.cmdClose.Size = new System.Drawing.Size(97, 28);
            this.cmdClose.TabIndex = 3;
            this.cmdClose.Text = "Close";
            this.cmdClose.UseVisualStyleBackColor = true;
            // 
            // frmRegister
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cmdClose;
            this.ClientSize = new System.Drawing.Size(300, 130);
            this.Controls.Add(this.cmdClose);
            this.Controls.Add(this.lOrganization);
            this.Controls.Add(this.lRegTo);
            this.Controls.Add(this.lProduct);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmRegister";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Register";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lProduct;
        private System.Windows.Forms.Label lRegTo;
        private System.Windows.Forms.Label lOrganization;
        private System.Windows.Forms.Button cmdClose;
    }
}
