namespace 主界面.DALayer
{
    /// <summary>
    /// 用户信息: a user of 用户表 with the permission flags of its 权限表 row.
    /// </summary>
    public class UserInfor
    {
        /// <summary>
        /// Room for the permission columns of 权限表; 操作项目数量 tells how many are filled.
        /// </summary>
        public const int 最大操作项目数量 = 64;

        public int id;
        public string user;         //用户名
        public string pwd;          //密码
        public string logDate;      //登录时间
        public int usergroup;       //权限
        public string[] 操作项目 = new string[最大操作项目数量];
        public bool[] 操作授权值 = new bool[最大操作项目数量];
        public int 操作项目数量;
    }
}
