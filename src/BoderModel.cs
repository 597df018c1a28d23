/*
 * One edge of a table cell's border: whether it is drawn, its color, style and width.
 */
namespace alteLio
{
    /// <summary>
    /// 列的一条边框
    /// </summary>
    public class BoderModel
    {
        public string borderColor { get; set; }
        public string borderStyle { get; set; }
        public bool isBorder { get; set; }
        public int borderWidth { get; set; }
    }
}
