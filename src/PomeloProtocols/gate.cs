namespace PomeloProtocols
{
    //主链接路由文件
    public class gate
    {
        /// <summary>
        /// Entry管理器
        /// </summary>
        public class gateHandler
        {
            //进入
            public const string queryEntry = "gate.gateHandler.queryEntry";
        }
    }
}
