using System.Collections;
using Xunit;
using 主界面.DALayer;

namespace 主界面.Tests
{
    public class DatabaseJobsTests
    {
        [Fact]
        public void Users_log_in_with_the_right_password_only()
        {
            Database db = TestDatabase.Fresh();
            int author = -1;
            Assert.True(db.LoginValidate("admin", "admin", ref author));
            Assert.Equal(0, author);
            Assert.False(db.LoginValidate("admin", "wrong", ref author));
            Assert.Equal(new ArrayList { "admin" }, db.GetAllUsers());
        }
    }
}
