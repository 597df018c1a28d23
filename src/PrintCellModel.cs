/*
 * Carries one table cell's print settings: its size, position, background and text colours,
 * alignment, font family and size, data type and the data to print.
 */
namespace alteLio
{
    public class PrintCellModel
    {
        public string bgColor { get; set; }
        public int height { get; set; }
        public int width { get; set; }
        public string color { get; set; }
        public string algin { get; set; }
        public string fontFamily { get; set; }
        public string dataType { get; set; }
        public int fontSize { get; set; }
        public int x { get; set; }
        public int y { get; set; }
        public string data { get; set; }
    }
}
