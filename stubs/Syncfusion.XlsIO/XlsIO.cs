// Stand-in for Syncfusion XlsIO (paid, served only behind a licence key): the types that
// XLSWriter.cs names, written from its calls; the classes in Implementation hand the work to NPOI.
using System;
using System.Collections.Generic;
using Syncfusion.XlsIO.Implementation;

namespace Syncfusion.XlsIO
{
    public enum ExcelHyperLinkType
    {
        File = NPOI.SS.UserModel.HyperlinkType.File
    }

    public interface IApplication
    {
        WorkbookCollection Workbooks { get; }
    }

    public interface IWorkbook
    {
        IList<IWorksheet> Worksheets { get; }
        void SaveAs(string path);
        void Close();
    }

    public interface IWorksheet
    {
        CellRanges Range { get; }
        HyperLinkCollection HyperLinks { get; }
        void AutofitColumn(int column);
    }

    public interface IHyperLink
    {
        ExcelHyperLinkType Type { set; }
        string Address { set; }
        string ScreenTip { set; }
        string TextToDisplay { set; }
    }

    public class ExcelEngine : IApplication, IDisposable
    {
        public IApplication Excel => this;
        public WorkbookCollection Workbooks { get; } = new WorkbookCollection();

        public void Dispose()
        {
            Workbooks.ForEach(workbook => workbook.Close());
            Workbooks.Clear();
        }
    }
}
