using System;
using System.Windows.Forms;
using 主界面.COMM;

namespace 主界面
{
    /// <summary>
    /// 主界面: the main window that the login opens.
    /// </summary>
    public partial class Form主界面 : Form
    {
        public Form主界面()
        {
            InitializeComponent();
        }

        public 主界面.DALayer.Database myDB { get; set; }

        private void Form主界面_Load(object sender, EventArgs e)
        {
            string mode;
            new ClassRegisterItems("租赁管理").Load(out mode);
            Text = Properties.Settings.Default.软件名称 + mode;
        }
    }
}
