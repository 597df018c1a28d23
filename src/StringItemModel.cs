/*
 * One piece of text in a string block, with its font style, size and top and left offsets.
 */
namespace alteLio
{
    /// <summary>
    /// 打印块中的一段文字
    /// </summary>
    public class StringItemModel
    {
        public string data { get; set; }
        public string fontStyle { get; set; }
        public int fontSize { get; set; }
        public int top { get; set; }
        public int left { get; set; }
    }
}
