/*
 * ActiveX print control that page script calls: each public call parses or fetches an XML job,
 * prints it through a new PrintDocument and returns an error text, or an empty string on success.
 * Table jobs go through ParseXML and PrintClass page by page, string jobs through ParseStringXML
 * and PrintStringClass, and remote jobs come from the PrintService SOAP client at HostUrl. The QR
 * settings and the host address are static, so every instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace alteLio
{
    /// <summary>
    /// 网页中以 ActiveX 控件创建并调用的打印控件
    /// </summary>
    [ComVisible(true)]
    [Guid("6A3C2E51-8F0B-4C7D-9E2A-1B5D7F3C9A40")]
    public class printUI : UserControl, IObjectSafety
    {
        private const int INTERFACESAFE_FOR_UNTRUSTED_CALLER = 1;
        private const int INTERFACESAFE_FOR_UNTRUSTED_DATA = 2;
        private const int S_OK = 0;
        private const int E_FAIL = unchecked((int)0x80004005);
        /// <summary>
        /// Bits 1 and 2 together make 3, the only options this control reports or accepts.
        /// </summary>
        private const int SafeOptions = INTERFACESAFE_FOR_UNTRUSTED_CALLER | INTERFACESAFE_FOR_UNTRUSTED_DATA;

        /// <summary>
        /// 二维码设置，默认值同 ParseXML.GetQRSet 的默认值
        /// </summary>
        public static QRSetModel QRCodeSet = new QRSetModel { ErrorCorrect = "M", QRCodeScale = 4, QRCodeVersion = 4, showLogo = false };

        /// <summary>
        /// Web 应用的根地址
        /// </summary>
        public static string strHostUrl;

        /// <summary>
        /// 为空时用 PrintDocument 默认的打印控制器
        /// </summary>
        internal PrintController printController;

        /// <summary>
        /// Reads and writes the static strHostUrl, so setting it on one instance changes it for all
        /// of them.
        /// </summary>
        public string HostUrl
        {
            get { return strHostUrl; }
            set { strHostUrl = value; }
        }

        /// <summary>
        /// 打印表格 XML，返回错误信息，成功时返回空串
        /// </summary>
        public string Print(string strXML)
        {
            List<TableModel> tableModeltList = new List<TableModel>();
            string strMsg;
            new ParseXML().GetData(tableModeltList, strXML, out strMsg);
            // A parse message ends the call before any PrintDocument exists, so nothing prints.
            if (strMsg != "")
            {
                return strMsg;
            }
            PrintDocument printDocument = NewDocument();
            TableModel firstTable = tableModeltList[0];
            // The first table's size, orientation and bottom margin become the document defaults;
            // later tables change only the paper size.
            printDocument.DefaultPageSettings.PaperSize = new PaperSize("printList", firstTable.width, firstTable.height);
            printDocument.DefaultPageSettings.Landscape = firstTable.landscape;
            printDocument.DefaultPageSettings.Margins.Bottom = firstTable.margin_bottom;
            PrintClass printClass = new PrintClass();
            // Both counters are captured by the handlers below. PrintTable returns the row to
            // resume at and may move the table index, and PrintDocument raises QueryPageSettings
            // before each page, so the next page's paper comes from whichever table that index
            // names.
            int iPrintTrNum = 0, iPrintTableIndex = 0;
            // 每页用其所在表格的纸张大小
            printDocument.QueryPageSettings += (sender, e) => e.PageSettings.PaperSize = new PaperSize("printList", tableModeltList[iPrintTableIndex].width, tableModeltList[iPrintTableIndex].height);
            printDocument.PrintPage += (sender, e) => iPrintTrNum = printClass.PrintTable(e, tableModeltList, iPrintTrNum, ref iPrintTableIndex);
            return Run(printDocument);
        }

        /// <summary>
        /// 打印文字块 XML，每块一页，返回错误信息，成功时返回空串
        /// </summary>
        public string PrintString(string strXML)
        {
            List<StringModel> stringModelList = new List<StringModel>();
            string strMsg;
            new ParseStringXML().GetStringBlockData(stringModelList, strXML, out strMsg);
            if (strMsg != "")
            {
                return strMsg;
            }
            PrintDocument printDocument = NewDocument();
            PrintStringClass printStringClass = new PrintStringClass();
            // Passed by ref so PrintStringClass can carry the block position from one page to the
            // next.
            int index = 0;
            printDocument.PrintPage += (sender, e) => printStringClass.PrintString(e, stringModelList, ref index);
            return Run(printDocument);
        }

        /// <summary>
        /// 从 Web 服务取打印 XML 并打印
        /// </summary>
        public string PrintData(string strKey)
        {
            string strXML;
            try
            {
                // Errors from the service call come back as their message; the fetched XML then
                // goes through the same path as Print.
                strXML = NewService().GetData(strKey);
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
            return Print(strXML);
        }

        /// <summary>
        /// Web 服务是否在线
        /// </summary>
        public string heartbeat()
        {
            try
            {
                return NewService().heartbeat();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        public int GetInterfaceSafetyOptions(ref Guid riid, ref int pdwSupportedOptions, ref int pdwEnabledOptions)
        {
            // Reports 3 as both supported and enabled, whatever riid is asked for.
            pdwSupportedOptions = SafeOptions;
            pdwEnabledOptions = SafeOptions;
            return S_OK;
        }

        public int SetInterfaceSafetyOptions(ref Guid riid, int dwOptionSetMask, int dwEnabledOptions)
        {
            // Succeeds only when the mask asks for nothing beyond bits 1 and 2: mask 3 gives S_OK
            // and mask 4 gives E_FAIL. dwEnabledOptions is not checked.
            return (dwOptionSetMask & ~SafeOptions) == 0 ? S_OK : E_FAIL;
        }

        private AlteLio.PrintService NewService()
        {
            AlteLio.PrintService service = new AlteLio.PrintService();
            service.Url = strHostUrl + "/PrintService.asmx";
            return service;
        }

        private PrintDocument NewDocument()
        {
            PrintDocument printDocument = new PrintDocument();
            // Tests set a PreviewPrintController here to capture the pages as images instead of
            // sending them to a printer.
            if (printController != null)
            {
                printDocument.PrintController = printController;
            }
            return printDocument;
        }

        private string Run(PrintDocument printDocument)
        {
            // Exceptions thrown while pages print, such as a color that can't be read inside a
            // PrintPage handler, come back as the message.
            try
            {
                printDocument.Print();
                return "";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
