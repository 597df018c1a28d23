/*
 * Shared test helpers: they find files in the repository, build td and table XML, run a print call
 * of the control against a preview controller, look for ink in page bitmaps and start the Python
 * print server from stubs for the web service calls.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using alteLio;
using Xunit;

// printUI.QRCodeSet and printUI.strHostUrl are static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace alteLio.Tests
{
    static class Helpers
    {
        public static string Repo(string path)
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binary's folder until it reaches one that holds a stubs
            // folder, then resolves path against it.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
            {
                dir = Path.GetDirectoryName(dir);
            }
            return Path.Combine(dir, path);
        }

        /// <summary>A td with every attribute that ParseXML.GetTd reads.</summary>
        public static string Td(string dataType, string data, int width, int height, string border = "")
        {
            // The border argument fills only border-bottom. The other edges stay empty, and every
            // cell gets the same font, alignment and inner margins.
            return "<td dataType='" + dataType + "' bgColor='' color='' height='" + height + "' width='" + width + "' border-bottom='" + border
                + "' border-left='' border-right='' border-top='' borderColor='0,0,255' algin='left' fontFamily='Serif' fontStyle='bold' fontSize='12'"
                + " vertical-align='top' marginH='2' marginV='2'>" + data + "</td>";
        }

        public static string Table(int height, params string[] rows)
        {
            // Every table gets margins of 10, width 300 and no margin-bottom attribute, and each
            // argument becomes one row 40 high.
            return "<table margin-left='10' margin-top='10' width='300' height='" + height + "' landscape='false'>"
                + string.Concat(rows.Select(r => "<tr height='40'>" + r + "</tr>")) + "</table>";
        }

        /// <summary>Runs a print call of the control with a preview controller and returns its pages.</summary>
        public static Bitmap[] Print(Func<printUI, string> call, out string message)
        {
            printUI control = new printUI();
            // Pages go to the preview controller, and GetPreviewPageInfo then yields one image per
            // printed page, or none when the call returns before printing.
            PreviewPrintController preview = new PreviewPrintController();
            control.printController = preview;
            message = call(control);
            return preview.GetPreviewPageInfo().Select(p => (Bitmap)p.Image).ToArray();
        }

        public static bool Dark(Bitmap image, int x, int y, int width, int height)
        {
            for (int i = x; i < x + width; i++)
            {
                for (int j = y; j < y + height; j++)
                {
                    // Pixels with zero alpha are skipped, so unpainted areas of a preview page
                    // never count as dark; any other pixel under brightness 0.6 does.
                    if (image.GetPixel(i, j).A > 0 && image.GetPixel(i, j).GetBrightness() < 0.6)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }

    /// <summary>The stand-in print server, stubs/print_server.py, on a free loopback port.</summary>
    public class StubServer : IDisposable
    {
        private readonly Process process;
        public readonly string Url;

        public StubServer()
        {
            // Port 0 lets the system pick a free port. The listener stops at once so the Python
            // server can bind that port.
            TcpListener listener = new TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Url = "http://127.0.0.1:" + port;
            process = Process.Start(new ProcessStartInfo("python3", Helpers.Repo("stubs/print_server.py") + " " + port) { UseShellExecute = false });
            // Polls up to 100 times with 100 ms pauses, about ten seconds, until a TCP connection
            // succeeds; if none does, the constructor returns anyway.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    new TcpClient("127.0.0.1", port).Close();
                    return;
                }
                catch (SocketException)
                {
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        public void Dispose()
        {
            process.Kill();
        }
    }
}
