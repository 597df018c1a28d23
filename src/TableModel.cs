/*
 * Holds one table of a print job: its paper size and orientation, its margins and its rows.
 * printUI uses width and height as the paper size of each page this table prints on.
 */
using System.Collections.Generic;

namespace alteLio
{
    /// <summary>
    /// 表数据对象：纸张大小、边距、方向和表的行
    /// </summary>
    public class TableModel
    {
        public int margin_left { get; set; }
        public int margin_top { get; set; }
        public int margin_bottom { get; set; }
        public int width { get; set; }
        public int height { get; set; }
        public bool landscape { get; set; }
        /// <summary>
        /// 表包含的行数据
        /// </summary>
        public List<TrModel> trModelList { get; set; }
    }
}
