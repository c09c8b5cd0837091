using System.ComponentModel;
using SELBERO.DTM.General;

namespace SELBERO.PF.VIM3.Dtm
{
    /// <summary>
    /// 资源文件 颜色定义枚举
    /// </summary>
    enum enumDtmColorValue
    {
        /// <summary>
        /// 视野物体
        /// </summary>
        [Description("#46A796")]
        FieldObject,//视野物体
        /// <summary>
        /// 参考视野轮廓
        /// </summary>
        [Description("#0000FF")]
        ReferenceFieldContour,//参考视野轮廓
        /// <summary>
        /// 警告视野轮廓
        /// </summary>
        [Description("#FFFF00")]
        WarningFieldContour,
        /// <summary>
        /// 保护视野轮廓
        /// </summary>
        [Description("#FF0000")]
        ProtectiveFieldContour,
        /// <summary>
        /// 定位画笔高亮
        /// </summary>
        [Description("#46A796")]
        PlugPinHighlight,
    }
}
