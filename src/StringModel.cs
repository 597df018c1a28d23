/*
 * Holds one print block: a width, a height and the text items drawn together on one page.
 */
using System.Collections.Generic;
using alteLio;
using System.Drawing.Printing;

namespace alteLio
{
    public class StringModel
    {
        public int width { get; set; }
        public int height { get; set; }
        public List<StringItemModel> expressItemModelList { get; set; }
    }
}
