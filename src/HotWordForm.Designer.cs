namespace HotWordPrivder
{
    partial class HotWordForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.txtHotword = new System.Windows.Forms.TextBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnImport = new System.Windows.Forms.Button();
            this.txtExtendHotword = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.SuspendLayout();
            // 
            // txtHotword
            // 
            this.txtHotword.Location = new System.Drawing.Point(12, 12);
            this.txtHotword.Multiline = true;
            this.txtHotword.Name = "txtHotword";
            this.txtHotword.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHotword.Size = new System.Drawing.Size(460, 160);
            this.txtHotword.TabIndex = 0;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(397, 178);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 25);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnImport
            // 
            this.btnImport.Location = new System.Drawing.Point(397, 216);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 25);
            this.btnImport.TabIndex = 2;
            this.btnImport.Text = "导入文件";
            this.btnImport.UseVisualStyleBackColor = true;
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // txtExtendHotword
            // 
            this.txtExtendHotword.Location = new System.Drawing.Point(12, 216);
            this.txtExtendHotword.Multiline = true;
            this.txtExtendHotword.Name = "txtExtendHotword";
            this.txtExtendHotword.ReadOnly = true;
            this.txtExtendHotword.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtExtendHotword.Size = new System.Drawing.Size(379, 100);
            this.txtExtendHotword.TabIndex = 3;
            // 
            // HotWordForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 328);
            this.Controls.Add(this.txtExtendHotword);
            this.Controls.Add(this.btnImport);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtHotword);
            this.Name = "HotWordForm";
            this.Text = "热词设置";
            this.Load += new System.EventHandler(this.HotWordForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtHotword;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnImport;
        private System.Windows.Forms.TextBox txtExtendHotword;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
    }
}
