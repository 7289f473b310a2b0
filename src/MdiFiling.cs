using System.Configuration;
using System.Windows.Forms;

namespace 药品资质备案信息采集
{
    /// <summary>
    /// 备案表的MDI父窗体
    /// </summary>
    public class MdiFiling : Form
    {
        public static ToolStripMenuItem Menu_Save = new ToolStripMenuItem();
        public static ToolStripMenuItem Menu_Save_N = new ToolStripMenuItem();
        public static ToolStripMenuItem Menu_WinUpdate = new ToolStripMenuItem();

        //为true时不能从菜单保存
        public bool _Flag = false;

        public string myGetVar(string key)
        {
            return ConfigurationSettings.AppSettings[key];
        }
    }
}
