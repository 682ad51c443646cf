using System;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

/// <summary>Print and Print Preview; they need a CUPS printer (.ci/run sets up the PDF printer the package cups-pdf offers).</summary>
[Collection("Back end")]
public class PrintJobTests : IDisposable
{
    private readonly BackEndFixture mBackEnd;

    public PrintJobTests(BackEndFixture backEnd)
    {
        mBackEnd = backEnd;
    }

    public void Dispose() => mBackEnd.Layer.NewFile(false);

    [Fact]
    public void PrintPreviewShowsAPageAndPrintWritesItToThePdfPrinter()
    {
        mBackEnd.Layer.NewFile(false);
        mBackEnd.RecordOneSweep(200);
        var window = new MainWindow(mBackEnd, mBackEnd.SaveAndStartNewFile("print job.edswp"));

        // The preview renders its pages when first painted (Mono keeps them in page_infos); wait 10 s at most.
        PreviewPageInfo[] pages = null;
        System.Drawing.Bitmap page = null;
        int ticks = 0;
        window.Answer = dialog =>
        {
            if (!(dialog is PrintPreviewDialog preview)) return false;
            pages = (PreviewPageInfo[])typeof(PrintPreviewControl).GetField("page_infos", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(preview.PrintPreviewControl);
            if (pages == null && ++ticks < 100) return true;
            page = new System.Drawing.Bitmap(pages[0].Image);
            preview.Close();
            return true;
        };
        window.Run("printPreviewToolStripMenuItem_Click", null, EventArgs.Empty);
        Assert.NotNull(pages);
        // The page shows the picture of the window's panels, not only the paper.
        Assert.True(Enumerable.Range(0, page.Width * page.Height / 7).Select(i => page.GetPixel(i * 7 % page.Width, i * 7 / page.Width)).Distinct().Count() > 1);

        // Print: OK in the print dialog sends the page to the default printer; cups-pdf writes it to ~/PDF.
        var dir = new DirectoryInfo(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF"));
        string[] before = dir.Exists ? dir.GetFiles().Select(f => f.Name).ToArray() : new string[0];
        window.Answer = dialog =>
        {
            (dialog.AcceptButton as Button)?.PerformClick();
            return dialog.AcceptButton != null;
        };
        window.Run("printToolStripMenuItem_Click", null, EventArgs.Empty);
        window.Close();
        string pdf = "";
        for (int i = 0; i < 300 && !pdf.EndsWith("%%EOF\n"); i++)
        {
            Thread.Sleep(100);
            dir.Refresh();
            var made = dir.Exists ? dir.GetFiles("*.pdf").FirstOrDefault(f => !before.Contains(f.Name)) : null;
            pdf = made == null ? "" : File.ReadAllText(made.FullName);
        }
        Assert.StartsWith("%PDF", pdf);
        Assert.EndsWith("%%EOF\n", pdf);
    }
}
