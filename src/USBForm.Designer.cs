namespace USBTest
{
    partial class USBForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.button_Pass = new System.Windows.Forms.Button();
            this.button_Fail = new System.Windows.Forms.Button();
            this.button_Check = new System.Windows.Forms.Button();
            this.label_CheckRes = new System.Windows.Forms.Label();
            this.label_ResPass = new System.Windows.Forms.Label();
            this.label_ResFail = new System.Windows.Forms.Label();
            this.label_Notice = new System.Windows.Forms.Label();
            this.button_Cancel = new System.Windows.Forms.Button();
            this.timer_Timeout = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // button_Pass
            // 
            this.button_Pass.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Pass.Location = new System.Drawing.Point(598, 169);
            this.button_Pass.Name = "button_Pass";
            this.button_Pass.Size = new System.Drawing.Size(200, 80);
            this.button_Pass.TabIndex = 0;
            this.button_Pass.Text = "End Test";
            this.button_Pass.UseVisualStyleBackColor = true;
            this.button_Pass.Visible = false;
            this.button_Pass.Click += new System.EventHandler(this.button_Pass_Click);
            // 
            // button_Fail
            // 
            this.button_Fail.Enabled = false;
            this.button_Fail.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Fail.Location = new System.Drawing.Point(345, 280);
            this.button_Fail.Name = "button_Fail";
            this.button_Fail.Size = new System.Drawing.Size(200, 80);
            this.button_Fail.TabIndex = 1;
            this.button_Fail.Text = "Fail";
            this.button_Fail.UseVisualStyleBackColor = true;
            this.button_Fail.Visible = false;
            this.button_Fail.Click += new System.EventHandler(this.button_Fail_Click);
            // 
            // button_Check
            // 
            this.button_Check.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Check.Location = new System.Drawing.Point(99, 169);
            this.button_Check.Name = "button_Check";
            this.button_Check.Size = new System.Drawing.Size(200, 80);
            this.button_Check.TabIndex = 3;
            this.button_Check.Text = "USB Test";
            this.button_Check.UseVisualStyleBackColor = true;
            this.button_Check.Click += new System.EventHandler(this.button_Check_Click);
            // 
            // label_CheckRes
            // 
            this.label_CheckRes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_CheckRes.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_CheckRes.ForeColor = System.Drawing.SystemColors.Window;
            this.label_CheckRes.Location = new System.Drawing.Point(345, 169);
            this.label_CheckRes.Name = "label_CheckRes";
            this.label_CheckRes.Size = new System.Drawing.Size(199, 80);
            this.label_CheckRes.TabIndex = 4;
            this.label_CheckRes.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label_ResPass
            // 
            this.label_ResPass.AutoSize = true;
            this.label_ResPass.Font = new System.Drawing.Font("SimHei", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_ResPass.Location = new System.Drawing.Point(91, 433);
            this.label_ResPass.Name = "label_ResPass";
            this.label_ResPass.Size = new System.Drawing.Size(149, 60);
            this.label_ResPass.TabIndex = 6;
            this.label_ResPass.Text = "Pass";
            this.label_ResPass.Visible = false;
            // 
            // label_ResFail
            // 
            this.label_ResFail.AutoSize = true;
            this.label_ResFail.Font = new System.Drawing.Font("SimHei", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_ResFail.Location = new System.Drawing.Point(91, 517);
            this.label_ResFail.Name = "label_ResFail";
            this.label_ResFail.Size = new System.Drawing.Size(149, 60);
            this.label_ResFail.TabIndex = 7;
            this.label_ResFail.Text = "Fail";
            this.label_ResFail.Visible = false;
            // 
            // label_Notice
            // 
            this.label_Notice.AutoSize = true;
            this.label_Notice.Font = new System.Drawing.Font("SimHei", 36F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label_Notice.Location = new System.Drawing.Point(91, 48);
            this.label_Notice.Name = "label_Notice";
            this.label_Notice.Size = new System.Drawing.Size(211, 60);
            this.label_Notice.TabIndex = 8;
            this.label_Notice.Text = "Notice";
            // 
            // button_Cancel
            // 
            this.button_Cancel.Font = new System.Drawing.Font("SimHei", 22.2F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button_Cancel.Location = new System.Drawing.Point(99, 280);
            this.button_Cancel.Name = "button_Cancel";
            this.button_Cancel.Size = new System.Drawing.Size(200, 80);
            this.button_Cancel.TabIndex = 9;
            this.button_Cancel.Text = "Cancel";
            this.button_Cancel.UseVisualStyleBackColor = true;
            this.button_Cancel.Click += new System.EventHandler(this.button_Cancel_Click);
            // 
            // timer_Timeout
            // 
            this.timer_Timeout.Tick += new System.EventHandler(this.timer_Timeout_Tick);
            // 
            // USBForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1003, 696);
            this.Controls.Add(this.button_Cancel);
            this.Controls.Add(this.button_Check);
            this.Controls.Add(this.label_Notice);
            this.Controls.Add(this.label_ResFail);
            this.Controls.Add(this.label_ResPass);
            this.Controls.Add(this.label_CheckRes);
            this.Controls.Add(this.button_Fail);
            this.Controls.Add(this.button_Pass);
            this.Name = "USBForm";
            this.Text = "USB Test";
            this.Load += new System.EventHandler(this.USBForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button button_Pass;
        private System.Windows.Forms.Button button_Fail;
        private System.Windows.Forms.Button button_Check;
        private System.Windows.Forms.Label label_CheckRes;
        private System.Windows.Forms.Label label_ResPass;
        private System.Windows.Forms.Label label_ResFail;
        private System.Windows.Forms.Label label_Notice;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Timer timer_Timeout;
    }
}
