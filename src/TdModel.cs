/*
 * Holds one table cell as read from a td element: its content and content type, colors, alignment,
 * font, size, inner margins and one border per edge.
 */
namespace alteLio
{
    /// <summary>
    /// 表的列数据对象
    /// </summary>
    public class TdModel
    {
        public string data { get; set; }
        /// <summary>
        /// Chooses how the cell prints; the tests use values such as text, line and qrcode.
        /// </summary>
        public string dataType { get; set; }
        public string bgColor { get; set; }
        public string color { get; set; }
        public string algin { get; set; }
        public string fontFamily { get; set; }
        public string fontStyle { get; set; }
        public string vertical_align { get; set; }
        public int height { get; set; }
        public int width { get; set; }
        public int fontSize { get; set; }
        public int marginH { get; set; }
        public int marginV { get; set; }
        public BoderModel border_bottom { get; set; }
        public BoderModel border_left { get; set; }
        public BoderModel border_right { get; set; }
        public BoderModel border_top { get; set; }
    }
}
