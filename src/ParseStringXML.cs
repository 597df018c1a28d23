/*
 * Parses an XML string into print blocks. Each stringBlock child of the root becomes a StringModel
 * appended to the caller's list. Each item inside a block becomes a StringItemModel whose text is
 * the element's value and whose weight, size, top and left come from a CSS-like style attribute.
 * Any failure is caught and reported through the out message, which is empty on success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;

namespace alteLio
{
    public class ParseStringXML
    {
        /// <summary>
        /// Blocks parsed before an error stay in the list, so a failed call can leave it partly
        /// filled.
        /// </summary>
        public void GetStringBlockData(List<StringModel> stringModelList, string strXML, out string strOutMsg)
        {
            try
            {
                TextReader reader = new StringReader(strXML);
                // Only direct stringBlock children of this root element are read; deeper ones are
                // ignored.
                XElement doc = XElement.Load(reader);
                GetStringBlock(doc, stringModelList);
                strOutMsg = "";
            }
            catch (Exception ex)
            {
                strOutMsg = "XML文档解析失败：" + ex.Message;
            }
        }

        /// <summary>
        /// 获取块级信息（可以一个打印面单中有多个块）
        /// </summary>
        /// <param name="doc"></param>
        private void GetStringBlock(XElement doc, List<StringModel> expressModelList)
        {
            var element = from el in doc.Elements("stringBlock")
                          select el;
            foreach (XElement el in element)
            {
                StringModel _model = new StringModel();
                GetItemModel(el, _model);
                expressModelList.Add(_model);
            }
        }

        /// <summary>
        /// 获取单元格信息
        /// </summary>
        /// <param name="doc"></param>
        private void GetItemModel(XElement doc, StringModel expressModel)
        {
            var element = from el in doc.Elements("item")
                          select el;
            List<StringItemModel> list = new List<StringItemModel>();
            foreach (XElement el in element)
            {
                StringItemModel _model = new StringItemModel();
                //解析样式
                string[] styleArr = el.Attribute("style").Value.Trim().Split(';');
                foreach (string style in styleArr)
                {
                    // For example, "top:20px" yields the key TOP and the value 20px. An empty
                    // entry after a trailing semicolon matches no case, but a known key without a
                    // colon throws when its value is read.
                    string[] singleArr = style.Split(':');
                    switch (singleArr[0].Trim().ToUpper())
                    {
                        case "FONT-WEIGHT":
                            _model.fontStyle = singleArr[1].Trim().ToLower();
                            break;
                        case "FONT-SIZE":
                            // The pt and px units are stripped and the rest is read as an integer,
                            // so "12pt" gives 12, while "12.5px" throws.
                            _model.fontSize = Convert.ToInt32(singleArr[1].Trim().Replace("pt", "").Replace("px", ""));
                            break;
                        case "TOP":
                            _model.top = Convert.ToInt32(singleArr[1].Trim().Replace("pt", "").Replace("px", ""));
                            break;
                        case "LEFT":
                            _model.left = Convert.ToInt32(singleArr[1].Trim().Replace("pt", "").Replace("px", ""));
                            break;
                    }
                }
                // A missing or zero font-size becomes 14.
                if (_model.fontSize == 0)
                {
                    _model.fontSize = 14;
                }
                // Value joins all descendant text, so markup nested inside an item is flattened
                // into one string.
                _model.data = el.Value;
                list.Add(_model);
            }
            expressModel.expressItemModelList = list;
        }
    }
}
