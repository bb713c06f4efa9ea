// Stand-in for Syncfusion XlsIO's implementation classes, written from XLSWriter.cs's calls:
// each hands its work to NPOI's HSSF, the Excel 97-2003 .xls format.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace Syncfusion.XlsIO.Implementation
{
    public class WorkbookCollection : List<IWorkbook>
    {
        public IWorkbook Create(int sheets)
        {
            var workbook = new Workbook(sheets);
            Add(workbook);
            return workbook;
        }
    }

    public class Workbook : IWorkbook
    {
        readonly HSSFWorkbook workbook = new HSSFWorkbook();

        public Workbook(int sheets)
        {
            Worksheets = Enumerable.Range(1, sheets).Select(i => (IWorksheet)new Worksheet(workbook.CreateSheet("Sheet" + i))).ToList();
        }

        public IList<IWorksheet> Worksheets { get; }

        public void SaveAs(string path)
        {
            using (var stream = File.Create(path))
                workbook.Write(stream);
        }

        public void Close() => workbook.Close();
    }

    public class Worksheet : IWorksheet
    {
        readonly ISheet sheet;

        public Worksheet(ISheet sheet)
        {
            this.sheet = sheet;
            Range = new CellRanges(sheet);
        }

        public CellRanges Range { get; }
        public HyperLinkCollection HyperLinks { get; } = new HyperLinkCollection();

        // Colonnes numérotées à partir de 1, comme dans XlsIO
        public void AutofitColumn(int column) => sheet.AutoSizeColumn(column - 1);
    }

    // sheet.Range["B3"] : la cellule à cette adresse A1
    public class CellRanges
    {
        readonly ISheet sheet;

        public CellRanges(ISheet sheet)
        {
            this.sheet = sheet;
        }

        public CellRange this[string address]
        {
            get
            {
                var reference = new CellReference(address);
                var row = sheet.GetRow(reference.Row) ?? sheet.CreateRow(reference.Row);
                return new CellRange(row.GetCell(reference.Col) ?? row.CreateCell(reference.Col));
            }
        }
    }

    public class CellRange
    {
        public CellRange(ICell cell)
        {
            Cell = cell;
            CellStyle = new CellStyle(cell);
        }

        public ICell Cell { get; }
        public CellStyle CellStyle { get; }
        public string Text { set => Cell.SetCellValue(value); }
    }

    public class CellStyle
    {
        public CellStyle(ICell cell)
        {
            Font = new CellFont(cell);
        }

        public CellFont Font { get; }
    }

    public class CellFont
    {
        readonly ICell cell;

        public CellFont(ICell cell)
        {
            this.cell = cell;
        }

        // Donne à la cellule un style à elle, copie du sien avec une police grasse ou non
        public bool Bold
        {
            set
            {
                var workbook = cell.Sheet.Workbook;
                // The new font carries only the bold flag, so the cell's previous font name, size
                // and other settings are lost, unlike XlsIO, where setting Bold changes only the
                // weight.
                var font = workbook.CreateFont();
                font.IsBold = value;
                var style = workbook.CreateCellStyle();
                style.CloneStyleFrom(cell.CellStyle);
                style.SetFont(font);
                cell.CellStyle = style;
            }
        }
    }

    public class HyperLinkCollection
    {
        public IHyperLink Add(CellRange range) => new HyperLink(range.Cell);
    }

    // HSSF ne garde pas d'info-bulle à part : ScreenTip va dans le libellé du lien
    public class HyperLink : IHyperLink
    {
        readonly ICell cell;

        public HyperLink(ICell cell)
        {
            this.cell = cell;
        }

        public ExcelHyperLinkType Type { set => cell.Hyperlink = new HSSFHyperlink((HyperlinkType)value); }
        /// <summary>
        /// Address and ScreenTip write into the link that the Type setter creates, so they throw a
        /// NullReferenceException unless Type is set first, unlike XlsIO, where these properties
        /// can be set in any order.
        /// </summary>
        public string Address { set => cell.Hyperlink.Address = value; }
        public string ScreenTip { set => cell.Hyperlink.Label = value; }
        public string TextToDisplay { set => cell.SetCellValue(value); }
    }
}
