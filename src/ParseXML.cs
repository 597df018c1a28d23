/*
 * Turns an XML print-layout string into a list of TableModel objects and sets the QR code options
 * held in printUI.QRCodeSet. GetData loads the root element and reads its qrcodeset children
 * first. It then walks the table, tr and td children in nesting order, filling TableModel, TrModel
 * and TdModel; each side's border is parsed from a semicolon-separated key:value string. A missing
 * required attribute or a bad number raises an exception, which GetData turns into a message in
 * strOutMsg instead of rethrowing. Tables parsed before such a failure stay in the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace alteLio
{
    public class ParseXML
    {
        /// <summary>
        /// Appends to the list the caller passes in. On success strOutMsg is empty; on any failure
        /// it holds a fixed prefix plus the exception text, so callers check the string rather than
        /// catch.
        /// </summary>
        public void GetData(List<TableModel> tableModeltList, string strXML, out string strOutMsg)
        {
            try
            {
                TextReader reader = new StringReader(strXML);
                // XElement.Load makes doc the root element, so the later Elements calls see only
                // its direct children.
                XElement doc = XElement.Load(reader);

                // GetQRSet handles its own errors, so only GetTable can reach the catch below. A
                // missing attribute there shows up as a NullReferenceException message.
                GetQRSet(doc);
                GetTable(doc, tableModeltList);
                strOutMsg = "";
            }
            catch (Exception ex)
            {
                strOutMsg ="XML文档解析失败：" + ex.Message;
            }
        }

        /// <summary>
        /// 二维码属性
        /// </summary>
        /// <param name="doc"></param>
        private void GetQRSet(XElement doc)
        {
            // With several qrcodeset elements each one overwrites the same settings, so the last
            // one wins. With none, the current settings are left as they were.
            var els = from el in doc.Elements("qrcodeset")
                      select el;

            try
            {
                foreach (var el in els)
                {
                    printUI.QRCodeSet.ErrorCorrect = el.Attribute("ErrorCorrect").Value.Trim();
                    printUI.QRCodeSet.QRCodeScale =Convert.ToInt32(el.Attribute("QRCodeScale").Value.Trim());
                    printUI.QRCodeSet.QRCodeVersion = Convert.ToInt32(el.Attribute("QRCodeVersion").Value.Trim());
                    // A missing ShowLogo counts as true, and any value other than the exact
                    // lowercase "true" turns the logo off.
                    string strShowLogo = el.Attribute("ShowLogo")?.Value??"true";
                    if (strShowLogo == "true")
                    {
                        printUI.QRCodeSet.showLogo = true;
                    }
                    else
                    {
                        printUI.QRCodeSet.showLogo = false;
                    }

                }
            }
            catch
            {
                // Reached when any attribute is missing or a number fails to parse. All four
                // settings are reset together, replacing values already assigned earlier in the
                // same loop.
                printUI.QRCodeSet.ErrorCorrect = "M";
                printUI.QRCodeSet.QRCodeScale = 4;
                printUI.QRCodeSet.QRCodeVersion = 4;
                printUI.QRCodeSet.showLogo = false;
            }
        }
        private void GetTable(XElement doc, List<TableModel> tableModeltList)
        {
            var els = from el in doc.Elements("table")
                      select el;
            string strTemp = string.Empty;
            foreach (var el in els)
            {
                TableModel tableModelObj = new TableModel();
                // margin-left, margin-top, width and height are required and must parse as
                // integers. Only margin-bottom has a fallback, 20, when it is absent.
                tableModelObj.margin_left = Convert.ToInt32(el.Attribute("margin-left").Value.Trim());
                tableModelObj.margin_top = Convert.ToInt32(el.Attribute("margin-top").Value.Trim());
                tableModelObj.margin_bottom = Convert.ToInt32((el.Attribute("margin-bottom") == null ? "20" : el.Attribute("margin-bottom").Value).Trim());
                tableModelObj.width = Convert.ToInt32(el.Attribute("width").Value.Trim());
                tableModelObj.height = Convert.ToInt32(el.Attribute("height").Value.Trim());


                // Same rule as ShowLogo: an absent attribute gives true, and anything but the
                // exact "true" gives false.
                strTemp = el.Attribute("landscape")?.Value ?? "true";
                if (strTemp == "true")
                {
                    tableModelObj.landscape = true;
                }
                else
                {
                    tableModelObj.landscape = false;
                }

                List<TrModel> trModelList = new List<TrModel>();
                this.GetTr(el, trModelList);
                tableModelObj.trModelList = trModelList;
                tableModeltList.Add(tableModelObj);
            }

            //如果打印出来的没有内容...则papszie的属性将重置..将会报错...此处加个判断
            if (tableModeltList.Count == 0)
            {
                // The count covers the caller's whole list, so entries already present before
                // GetData also satisfy it. With an empty list this exception ends parsing and
                // GetData reports it.
                throw new Exception("数据错误！");
            }
        }

        private void GetTr(XElement doc, List<TrModel> trModelList)
        {
            var els = from el in doc.Elements("tr")
                      select el;

            foreach (var el in els)
            {
                TrModel trModelObj = new TrModel();
                // Row height is required. A tr whose td list comes back empty is dropped, so every
                // stored row has at least one cell.
                trModelObj.height = Convert.ToInt32(el.Attribute("height").Value.Trim());

                List<TdModel> tdModelList = new List<TdModel>();
                this.GetTd(el,tdModelList);
                if (tdModelList.Count != 0)
                {
                    trModelObj.tdModelList = tdModelList;
                    trModelList.Add(trModelObj);
                }
            }

        }

        private void GetTd(XElement doc, List<TdModel> tdModelList)
        {
            var els = from el in doc.Elements("td")
                      select el;

            foreach (var el in els)
            {
                TdModel tdModelObj = new TdModel();

                // el.Value joins the text of all descendant nodes, so any markup inside a td
                // becomes plain concatenated text.
                tdModelObj.data = el.Value;
                // Every attribute read below is required; one missing td attribute aborts the
                // whole parse through GetData's catch.
                tdModelObj.dataType = el.Attribute("dataType").Value.Trim();
                tdModelObj.bgColor = el.Attribute("bgColor").Value.Trim();
                tdModelObj.color = el.Attribute("color").Value.Trim();
                tdModelObj.height = Convert.ToInt32(el.Attribute("height").Value.Trim());
                tdModelObj.width = Convert.ToInt32(el.Attribute("width").Value.Trim());

                //包括bottom\left\right\top 四使用的情况...而不仅仅是bottom别忘了
                tdModelObj.border_bottom = this.GetBorder(el.Attribute("border-bottom").Value.Trim(), el.Attribute("borderColor").Value.Trim());
                // All four sides share the single borderColor attribute; only the per-side border
                // strings differ.
                tdModelObj.border_left = this.GetBorder(el.Attribute("border-left").Value.Trim(), el.Attribute("borderColor").Value.Trim());
                tdModelObj.border_right = this.GetBorder(el.Attribute("border-right").Value.Trim(), el.Attribute("borderColor").Value.Trim());
                tdModelObj.border_top = this.GetBorder(el.Attribute("border-top").Value.Trim(), el.Attribute("borderColor").Value.Trim());

                // Alignment, font family and style are lowercased here so the printing switches
                // can match lowercase names.
                tdModelObj.algin = el.Attribute("algin").Value.Trim().ToLower();
                tdModelObj.fontFamily = el.Attribute("fontFamily").Value.Trim().ToLower();

                tdModelObj.fontStyle = el.Attribute("fontStyle").Value.Trim().ToLower();
                tdModelObj.fontSize = Convert.ToInt32(el.Attribute("fontSize").Value.Trim());

                tdModelObj.vertical_align = el.Attribute("vertical-align").Value.Trim().ToLower();
                tdModelObj.marginH = Convert.ToInt32(el.Attribute("marginH").Value.Trim());
                tdModelObj.marginV = Convert.ToInt32(el.Attribute("marginV").Value.Trim());

                tdModelList.Add(tdModelObj);
            }
        }

        /// <summary>
        /// Parses strings such as "isborder:true;style:Dash;bwidth:2" into isBorder true,
        /// borderStyle "dash" and borderWidth 2. Keys are case-sensitive. Unknown keys are ignored,
        /// including the empty piece left by a trailing semicolon. A known key with no colon throws
        /// on attrSel[1], and non-boolean or non-integer values throw from Convert.
        /// </summary>
        private BoderModel GetBorder(string strBoderAttr, string strBorderColor)
        {
            BoderModel boderModelObj = new BoderModel();
            boderModelObj.borderColor=strBorderColor;
            string[] attr =strBoderAttr.Split(';');
            string[] attrSel;
            foreach (string s in attr )
            {
                 attrSel=s.Split(':');

                 switch (attrSel[0])
                 {
                     case "isborder":
                         boderModelObj.isBorder = Convert.ToBoolean(attrSel[1]);
                         break;
                     case "style":
                         boderModelObj.borderStyle = attrSel[1].ToLower();
                         break;
                     case "bwidth":
                         boderModelObj.borderWidth = Convert.ToInt32(attrSel[1]);
                         break;
                     default:
                         break;
                 }
            }
            return boderModelObj;
        }

    }
}
