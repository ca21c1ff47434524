/*
 * Collects request route strings for the connector server's entry handler as constants, reached
 * through the nested path connector.entryHandler. Every value is the text connector.entryHandler.
 * followed by the field's own name, so the C# path and the string read the same. The outer class
 * holds nothing but this nested class.
 */
namespace PomeloProtocols
{
    //主链接路由文件
    public class connector
    {
        /// <summary>
        /// Entry管理器
        /// </summary>
        public class entryHandler
        {
            //进入
            public const string entry = "connector.entryHandler.entry";
            //登录
            public const string login = "connector.entryHandler.login";
            //unity 3d 登录
            public const string signLogin = "connector.entryHandler.signLogin";
            //尝试登录
            public const string tryEntry = "connector.entryHandler.tryEntry";
            //批量获取玩家信息
            public const string getServerUser = "connector.entryHandler.getServerUser";
            //批量获取玩家信息
            public const string getServerUserInfo = "connector.entryHandler.getServerUserInfo";
            /// <summary>
            /// As const strings, these values are copied into calling assemblies at compile time,
            /// so callers must be rebuilt after a route changes.
            /// </summary>
            public const string signToken = "connector.entryHandler.signToken";
            //校验Token
            public const string checkUPayLogin = "connector.entryHandler.checkUPayLogin";
            public const string check360Login = "connector.entryHandler.check360Login";
            public const string check360GuestLogin = "connector.entryHandler.check360GuestLogin";
            public const string checkWeChatLogin = "connector.entryHandler.checkWeChatLogin";
            public const string weChatNickName = "connector.entryHandler.weChatNickName";
            public const string checkTouTiaoLogin = "connector.entryHandler.checkTouTiaoLogin";
            public const string loginByPhoneNumberAndSmscode = "connector.entryHandler.loginByPhoneNumberAndSmscode";
            public const string visterLogin = "connector.entryHandler.visterLogin";
            public const string sendSmscode = "connector.entryHandler.sendSmscode";
            public const string resetPasswrod = "connector.entryHandler.resetPasswrod";
            /// <summary>
            /// Similar-looking pairs such as getServerUser and getServerUserInfo, or verifyToken
            /// and checkWeChatToken, are still distinct routes with distinct strings.
            /// </summary>
            public const string verifyToken = "connector.entryHandler.verifyToken";
            //检查微信登陆返回
            public const string checkWeChatToken = "connector.entryHandler.checkWeChatToken";
            public const string registerAccount = "connector.entryHandler.registerAccount";
            public const string loginByUsernameAndPassword = "connector.entryHandler.loginByUsernameAndPassword";
            /// <summary>
            /// A new route belongs here with the same prefix and its own name as the last segment,
            /// keeping the pattern of the other constants.
            /// </summary>
            public const string userAgreement = "connector.entryHandler.userAgreement";

        }
    }
}
