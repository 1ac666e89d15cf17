namespace To251
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel lkUpdate;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this.btnUpdate = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lkUpdate = new System.Windows.Forms.LinkLabel();
            this.SuspendLayout();
            // 
            // btnUpdate
            // 
            this.btnUpdate.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnUpdate.Location = new System.Drawing.Point(142, 320);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(311, 59);
            this.btnUpdate.TabIndex = 0;
            this.btnUpdate.Text = "已经复制好了,升级到2.6";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(43, 20);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(462, 105);
            this.label4.TabIndex = 3;
            this.label4.Text = "2.6以前的版本升级的方法:\r\n\r\n1.将您以前的软件目录中的dt.dll文件覆盖现在的dt.dll文件.\r\n\r\n2.覆盖之后点 \"升级到2.6\" 按钮即可\r\n\r\n升级完成之后本程序可以删除";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(30, 177);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(533, 135);
            this.label1.TabIndex = 4;
            this.label1.Text = "注意:\r\n\r\n   1.升级的过程中请勿打开软件,\r\n\r\n   2.升级完成之后以前的数据备份都将无法使用,请删除!\r\n\r\n   3.该操作之针对2.6之前的版本升级到2.6,如果您是新用户,请勿执行!\r\n\r\n   4.如果您不懂,请加QQ 100000 ";
            // 
            // lkUpdate
            // 
            this.lkUpdate.AutoSize = true;
            this.lkUpdate.Font = new System.Drawing.Font("宋体", 13F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lkUpdate.LinkColor = System.Drawing.Color.Red;
            this.lkUpdate.Location = new System.Drawing.Point(70, 145);
            this.lkUpdate.Name = "lkUpdate";
            this.lkUpdate.Size = new System.Drawing.Size(449, 18);
            this.lkUpdate.TabIndex = 5;
            this.lkUpdate.TabStop = true;
            this.lkUpdate.Text = "有关2.6之前的版本升级到2.6的在线帮助请点这里>>";
            this.lkUpdate.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lkUpdate_LinkClicked);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(222)))), ((int)(((byte)(240)))), ((int)(((byte)(252)))));
            this.ClientSize = new System.Drawing.Size(602, 387);
            this.Controls.Add(this.lkUpdate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btnUpdate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "升级会生活家庭记账本到2.6";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
