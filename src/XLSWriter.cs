/*
 * Writes the document list to an Excel workbook through Syncfusion XlsIO: one sheet, a bold header
 * row, then one row per Document with a file hyperlink in column A and the path and parsed tags in
 * columns B to H. The field iRow carries the current row between the header writer and the row
 * writer, so the header must be written first. Header and row failures are logged and skipped,
 * while a failed save ends the method without the closing log.
 */
using System;
using System.Collections.Generic;
using Syncfusion.XlsIO;
using Syncfusion.XlsIO.Implementation;

namespace FileListBuilder
{
   class XLSWriter : IWriter
    {
        /// <summary>
        /// This is the 1-based row number used to build cell addresses such as "A2". Each completed
        /// header or row write advances it by one.
        /// </summary>
        int iRow;

        public void Write(Options options, List<Document> lstDocuments)
        {
            string sPath = System.IO.Path.Combine(options.StartDirectory, options.OutputFilename) + "." + options.OutputFileFormat;
            Program.Log(0, "Start writing result file in " + sPath, options);

            ExcelEngine excelEngine = new ExcelEngine();
            IApplication application = excelEngine.Excel;
            IWorkbook workbook = application.Workbooks.Create(1);
            IWorksheet sheet = workbook.Worksheets[0];
           
            // Write header
            iRow = 1;
            // The header takes row 1, so documents start at row 2.
            Write(sheet, options);

            foreach (Document item in lstDocuments)
            {
                Write(item, sheet,options);          
            }

            //Auto size columns
            for (int col = 1; col < 9; col++)
            {
                // Columns 1 to 8 are A to H, the columns the header and rows fill.
                sheet.AutofitColumn(col);
            }

            // If SaveAs throws, Close and Dispose are skipped and the error is logged at level -1,
            // so it shows at any verbose setting.
            try
            {
                // Save and close
                workbook.SaveAs(sPath);
                workbook.Close();
                excelEngine.Dispose();
            }
            catch (Exception e)
            {
                Program.Log(-1, "EXCEPTION during Excel SaveAs: ", options);
                Program.Log(-1, e.Message + "\n" + e.Source, options);
                return;
            }

            Program.Log(0, "End writing result file", options);
        }

        /// <summary>
        /// iRow is incremented only at the end of the try. If a row throws part way, the next
        /// document writes over that same row.
        /// </summary>
        private void Write(Document item, IWorksheet sheet, Options options)
        {
            try
            {
                string sData = System.IO.Path.Combine(item.Directory, item.FileName);

                Program.Log(2, string.Format("Write Row {0}-[{1}] begin",iRow,sData), options);

                IHyperLink newHyperLink = sheet.HyperLinks.Add(sheet.Range["A" + iRow.ToString()]);

                // Hyperlink text type = File 
                newHyperLink.Type = ExcelHyperLinkType.File;

                //Address of file
                newHyperLink.Address = sData;

                // ScreenTip to display on hyperlinks 
                newHyperLink.ScreenTip = item.FileName;

                // Text to display on the cell 
                newHyperLink.TextToDisplay = item.FileName;

                sheet.Range["B" + iRow.ToString()].Text = item.Directory;

                sheet.Range["C" + iRow.ToString()].Text = item.FileName;

                // Fields left null by a name that failed to parse leave their cells empty.
                if (!String.IsNullOrEmpty(item.Type))
                    sheet.Range["D" + iRow.ToString()].Text = item.Type;

                if (!String.IsNullOrEmpty(item.Service))
                    sheet.Range["E" + iRow.ToString()].Text = item.Service;

                if (!String.IsNullOrEmpty(item.Numero))
                    sheet.Range["F" + iRow.ToString()].Text = item.Numero;

                if (!String.IsNullOrEmpty(item.Version))
                    sheet.Range["G" + iRow.ToString()].Text = item.Version;

                if (!String.IsNullOrEmpty(item.Title))
                    sheet.Range["H" + iRow.ToString()].Text = item.Title;

                Program.Log(2,string.Format("Write Row {0} end",iRow), options);

                iRow++;
            }
            catch (Exception e)
            {
                Program.Log(0, "EXCEPTION in Write Row: ",options);
                Program.Log(0, e.Message + "\n" + e.Source,options);
            }  
        }

        /// <summary>
        /// Writes bold labels matching the Document property names into columns A to H of the
        /// current row, which is row 1 when called from the public Write.
        /// </summary>
        private void Write( IWorksheet sheet, Options options)
        {
            try
            {
                Program.Log(2, "Write Column header begin", options);

                sheet.Range["A" + iRow.ToString()].CellStyle.Font.Bold=true;
                sheet.Range["A" + iRow.ToString()].Text="CompleteFileName";

                sheet.Range["B" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["B" + iRow.ToString()].Text = "Directory";

                sheet.Range["C" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["C" + iRow.ToString()].Text = "FileName";

                sheet.Range["D" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["D" + iRow.ToString()].Text = "Type";

                sheet.Range["E" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["E" + iRow.ToString()].Text = "Service";

                sheet.Range["F" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["F" + iRow.ToString()].Text = "Numero";

                sheet.Range["G" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["G" + iRow.ToString()].Text = "Version";

                sheet.Range["H" + iRow.ToString()].CellStyle.Font.Bold = true;
                sheet.Range["H" + iRow.ToString()].Text = "Title";

                iRow++;

                Program.Log(2, "Write Column header end", options);
            }
            catch (Exception e)
            {
                Program.Log(0, "EXCEPTION in Write column header : ",options);
                Program.Log(0, e.Message + "\n" + e.Source,options);
            }
        }
    }
}
