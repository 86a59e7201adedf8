/*
 * Fills the user list from the shared Database instance when the window loads. On login it checks
 * the name and password through that database. On success it hands the same instance to a new main
 * window and hides itself. Each failure shows a red message and leaves the window open.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using 主界面.DALayer;

namespace 主界面
{
    /// <summary>
    /// 登录窗口: the start window. It stays alive, hidden, while the main window runs, and its
    /// closing ends the program.
    /// </summary>
    public partial class FormLogin : Form
    {
        public FormLogin()
        {
            InitializeComponent();
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            Database db = Database.getInstance();
            // With no database the user list stays empty; the login click then reports that the
            // database can't be opened.
            if (db != null)
            {
                ArrayList users = db.GetAllUsers();
                cmbUser.Items.AddRange(users.ToArray());
                if (cmbUser.Items.Count > 0)
                {
                    cmbUser.SelectedIndex = 0;
                }
            }
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            string user = cmbUser.Text.Trim();
            if (user == "")
            {
                lblMessage.Text = "请输入用户名";
                return;
            }
            Database db = Database.getInstance();
            if (db == null)
            {
                lblMessage.Text = "数据库无法打开";
                return;
            }
            int author = 0;
            if (!db.LoginValidate(user, txtPassword.Text, ref author))
            {
                lblMessage.Text = "用户名或密码错误";
                // Only the password is cleared after a failed check, so the chosen user stays.
                txtPassword.Clear();
                return;
            }
            lblMessage.Text = "";
            Form主界面 main = new Form主界面();
            main.myDB = db;
            main.FormClosed += (s, args) => Close();
            Hide();
            main.Show();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
