using System.Collections.Generic;

namespace alteLio
{
    /// <summary>
    /// 表的行数据对象
    /// </summary>
    public class TrModel
    {
        /// <summary>
        /// 行的高度
        /// </summary>
        public int height
        {
            get;
            set;
        }
        /// <summary>
        /// 行包含的列数据
        /// </summary>
        public List<TdModel> tdModelList { get; set; }
    }
}
