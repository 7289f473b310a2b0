namespace 药品资质备案信息采集
{
    /// <summary>
    /// 备案表的类型，其整数值存入药品基本信息表的所属表类型
    /// </summary>
    public enum enumTableType
    {
        Normal,
        Alteration,
        PriceManager,
        // 药品备案表按Normal绑定和锁定目录数据
        Register = Normal
    }

    /// <summary>
    /// 价格管理药品的类型
    /// </summary>
    public enum enumDrugType
    {
        Compound,       //复合药
        SoftCapsule     //中药软胶囊
    }
}
