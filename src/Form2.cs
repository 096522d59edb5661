using System;
using System.Windows.Forms;

namespace Model代码生成器
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// 
        /// 打开本窗口的主窗口，生成的连接字符串交给它
        /// 
        /// </summary>
        public Form1 ParentForm1 { get; set; }

        public Form2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 
        /// 确定按钮，拼接连接字符串并填入主窗口
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            ParentForm1.SqlString = "Data Source=" + txtServer.Text
                + ";Initial Catalog=" + txtDatabase.Text
                + ";User ID=" + txtUserName.Text
                + ";Password=" + txtPassword.Text;
            this.Close();
        }
    }
}
