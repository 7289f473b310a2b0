namespace 药品资质备案信息采集
{
    /// <summary>
    /// 浮动窗体，显示时药品备案表只能查看
    /// </summary>
    public class floatform
    {
        public static bool Visible = false;
    }
}
