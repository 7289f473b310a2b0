using System.IO;

namespace 药品资质备案信息采集
{
    /// <summary>
    /// 公用设置
    /// </summary>
    public class Almighty
    {
        //用户日志设置在appSettings中的键
        public const string _USER_ELOG = "USER_ELOG";

        //网络服务模式
        public static bool NET_SERVICE_FLAG = false;

        /// <summary>
        /// 目录中是否有这样的文件，name可带通配符
        /// </summary>
        public static bool NETFileExists(string name, string folder, string extension)
        {
            return Directory.Exists(folder) && Directory.GetFiles(folder, name + "." + extension).Length > 0;
        }
    }
}
