namespace Model代码生成器
{
    partial class Form1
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.label1 = new System.Windows.Forms.Label();
            this.txtConnStr = new System.Windows.Forms.TextBox();
            this.clbTables = new System.Windows.Forms.CheckedListBox();
            this.btnConnect = new System.Windows.Forms.Button();
            this.btnCreateCodeFile = new System.Windows.Forms.Button();
            this.txtNamespace = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.folderBrowserDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.btnChooseFloder = new System.Windows.Forms.Button();
            this.txtFolderPath = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.cbModel = new System.Windows.Forms.CheckBox();
            this.cbDAL = new System.Windows.Forms.CheckBox();
            this.cbBLL = new System.Windows.Forms.CheckBox();
            this.btnCreateSQLString = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(113, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "数据库连接字符串：";
            // 
            // txtConnStr
            // 
            this.txtConnStr.Location = new System.Drawing.Point(131, 6);
            this.txtConnStr.Name = "txtConnStr";
            this.txtConnStr.Size = new System.Drawing.Size(533, 21);
            this.txtConnStr.TabIndex = 1;
            // 
            // clbTables
            // 
            this.clbTables.FormattingEnabled = true;
            this.clbTables.Location = new System.Drawing.Point(12, 65);
            this.clbTables.Name = "clbTables";
            this.clbTables.Size = new System.Drawing.Size(120, 420);
            this.clbTables.TabIndex = 2;
            // 
            // btnConnect
            // 
            this.btnConnect.Location = new System.Drawing.Point(670, 4);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 23);
            this.btnConnect.TabIndex = 3;
            this.btnConnect.Text = "连接";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnCreateCodeFile
            // 
            this.btnCreateCodeFile.Location = new System.Drawing.Point(649, 462);
            this.btnCreateCodeFile.Name = "btnCreateCodeFile";
            this.btnCreateCodeFile.Size = new System.Drawing.Size(90, 23);
            this.btnCreateCodeFile.TabIndex = 6;
            this.btnCreateCodeFile.Text = "生成代码文件";
            this.btnCreateCodeFile.UseVisualStyleBackColor = true;
            this.btnCreateCodeFile.Click += new System.EventHandler(this.btnCreateCodeFile_Click);
            // 
            // txtNamespace
            // 
            this.txtNamespace.Location = new System.Drawing.Point(233, 33);
            this.txtNamespace.Name = "txtNamespace";
            this.txtNamespace.Size = new System.Drawing.Size(175, 21);
            this.txtNamespace.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(138, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 8;
            this.label2.Text = "程序命名空间：";
            // 
            // btnChooseFloder
            // 
            this.btnChooseFloder.Location = new System.Drawing.Point(670, 33);
            this.btnChooseFloder.Name = "btnChooseFloder";
            this.btnChooseFloder.Size = new System.Drawing.Size(75, 23);
            this.btnChooseFloder.TabIndex = 9;
            this.btnChooseFloder.Text = "选择文件夹";
            this.btnChooseFloder.UseVisualStyleBackColor = true;
            this.btnChooseFloder.Click += new System.EventHandler(this.btnChooseFloder_Click);
            // 
            // txtFolderPath
            // 
            this.txtFolderPath.Location = new System.Drawing.Point(414, 33);
            this.txtFolderPath.Name = "txtFolderPath";
            this.txtFolderPath.ReadOnly = true;
            this.txtFolderPath.Size = new System.Drawing.Size(250, 21);
            this.txtFolderPath.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 36);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 11;
            this.label3.Text = "数据表选择";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBox1);
            this.groupBox1.Location = new System.Drawing.Point(140, 250);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(599, 206);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "生成结果";
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(6, 20);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(587, 180);
            this.textBox1.TabIndex = 0;
            // 
            // cbModel
            // 
            this.cbModel.AutoSize = true;
            this.cbModel.Location = new System.Drawing.Point(490, 466);
            this.cbModel.Name = "cbModel";
            this.cbModel.Size = new System.Drawing.Size(54, 16);
            this.cbModel.TabIndex = 13;
            this.cbModel.Text = "Model";
            this.cbModel.UseVisualStyleBackColor = true;
            // 
            // cbDAL
            // 
            this.cbDAL.AutoSize = true;
            this.cbDAL.Location = new System.Drawing.Point(550, 466);
            this.cbDAL.Name = "cbDAL";
            this.cbDAL.Size = new System.Drawing.Size(42, 16);
            this.cbDAL.TabIndex = 14;
            this.cbDAL.Text = "DAL";
            this.cbDAL.UseVisualStyleBackColor = true;
            // 
            // cbBLL
            // 
            this.cbBLL.AutoSize = true;
            this.cbBLL.Location = new System.Drawing.Point(598, 466);
            this.cbBLL.Name = "cbBLL";
            this.cbBLL.Size = new System.Drawing.Size(42, 16);
            this.cbBLL.TabIndex = 15;
            this.cbBLL.Text = "BLL";
            this.cbBLL.UseVisualStyleBackColor = true;
            // 
            // btnCreateSQLString
            // 
            this.btnCreateSQLString.Location = new System.Drawing.Point(586, 62);
            this.btnCreateSQLString.Name = "btnCreateSQLString";
            this.btnCreateSQLString.Size = new System.Drawing.Size(159, 23);
            this.btnCreateSQLString.TabIndex = 16;
            this.btnCreateSQLString.Text = "生成数据库连接字符串";
            this.btnCreateSQLString.UseVisualStyleBackColor = true;
            this.btnCreateSQLString.Click += new System.EventHandler(this.btnCreateSQLString_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(751, 497);
            this.Controls.Add(this.btnCreateSQLString);
            this.Controls.Add(this.cbBLL);
            this.Controls.Add(this.cbDAL);
            this.Controls.Add(this.cbModel);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtFolderPath);
            this.Controls.Add(this.btnChooseFloder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtNamespace);
            this.Controls.Add(this.btnCreateCodeFile);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.clbTables);
            this.Controls.Add(this.txtConnStr);
            this.Controls.Add(this.label1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(767, 535);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(767, 535);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "三层架构代码生成器  By Garnovik";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtConnStr;
        private System.Windows.Forms.CheckedListBox clbTables;
        private System.Windows.Forms.Button btnConnect;
        private System.Windows.Forms.Button btnCreateCodeFile;
        private System.Windows.Forms.TextBox txtNamespace;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog1;
        private System.Windows.Forms.Button btnChooseFloder;
        private System.Windows.Forms.TextBox txtFolderPath;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.CheckBox cbModel;
        private System.Windows.Forms.CheckBox cbDAL;
        private System.Windows.Forms.CheckBox cbBLL;
        private System.Windows.Forms.Button btnCreateSQLString;
    }
}
