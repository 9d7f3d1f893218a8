/*
 * Watermark kinds, where PicWater aliases Image (0) and StringWater aliases String (1).
 */
using System;

namespace FenbeNor.Components.Configs
{
    /// <summary>
    /// 配置表中Water字段的类型
    /// </summary>
    public enum WaterType
    {
        Image = 0,
        String = 1,
        PicWater = Image,
        StringWater = String
    }

}
