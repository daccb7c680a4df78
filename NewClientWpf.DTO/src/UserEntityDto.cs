/*
 * Copies login settings field by field between the stored User entity and UserModel, in both
 * directions.
 */
using NewClientWpf.Data;
using NewClientWpf.Model;

namespace NewClientWpf.DTO
{
    public static class UserEntityDto
    {
        public static UserModel ConvertDto(User user)
        {
            var model = new UserModel();
            // A null user gives a new UserModel with default values, not null.
            if (user == null)
            {
                return model;
            }
            model.UserName = user.UserName;
            model.UserPwd = user.UserPwd;
            model.LogInPort = user.LoginPort;
            model.WebPort = user.WebPort;
            model.ServerIp = user.ServerIp;
            model.RememberPwd = user.RememberPwd;
            model.AutoLogin = user.AutoLogin;
            return model;
        }

        public static User ConvertOtD(UserModel model)
        {
            var user = new User();
            // Likewise, a null model gives a new default User. The password is copied unchanged in
            // both directions.
            if (model == null)
            {
                return user;
            }
            user.UserName = model.UserName;
            user.UserPwd = model.UserPwd;
            user.LoginPort = model.LogInPort;
            user.WebPort = model.WebPort;
            user.ServerIp = model.ServerIp;
            user.RememberPwd = model.RememberPwd;
            user.AutoLogin = model.AutoLogin;
            return user;
        }
    }
}
