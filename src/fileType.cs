/*
 * Extracts plain text from Word, PowerPoint, PDF and Excel files, returning an empty string when
 * anything throws. The three Office methods drive the applications through COM interop in the same
 * way: note the IDs of that application's processes already running, open and read the file, close
 * it, then kill every process of that name missing from the snapshot. PDF text comes from PDFBox's
 * PDFTextStripper. englishCounter turns zero-based column indexes into the letter names the Excel
 * method uses to address cells.
 */
using Excel = Microsoft.Office.Interop.Excel;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using System;

namespace ReadFile
{
    /// 파일 읽어오기
    /// Word 파일(.doc, .docx)의 경우 Clipboard 이용하여 text 추출
    /// Excel(.xlsx, .xls), Powerpoint(.ppt, .pptx) 파일은 Office Interop 이용하여 추출
    /// PDF file의 경우 pdfbox-1.8.9 을 인용하여 추출함
    public class fileType
    {
        public fileType()
        {
        }
        ~fileType()
        {
        }

        public string Word_to_Text(string path)
        {
            try
            {
                string text = string.Empty;

                object file = path;
                object miss = System.Reflection.Missing.Value;

                // Every WINWORD process absent from this snapshot, including the one created
                // below, is killed at the end.
                int[] running = Process.GetProcessesByName("WINWORD").Select(p => p.Id).ToArray();
                Microsoft.Office.Interop.Word.Application ap = new Microsoft.Office.Interop.Word.Application();
                Microsoft.Office.Interop.Word.Documents docs = ap.Documents;

                // COM optional parameters are passed by reference, so each argument after the path
                // is Missing.Value to keep Word's defaults.
                Microsoft.Office.Interop.Word._Document doc = docs.Open(ref file, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss, ref miss);
                doc.ActiveWindow.Selection.WholeStory();

                // Copying replaces the user's clipboard contents, and the Windows Forms clipboard
                // needs an STA thread; if no text is found, GetData returns null and ToString
                // throws, giving an empty result.
                doc.ActiveWindow.Selection.Copy();

                text = Clipboard.GetDataObject().GetData(DataFormats.Text).ToString();

                doc.Close(ref miss, ref miss, ref miss);

                Process[] procs = Process.GetProcessesByName("WINWORD").Where(p => !running.Contains(p.Id)).ToArray();

                for (int i = 0; i < procs.Count(); i++)
                {
                    procs[i].Kill();
                }

                return text;

            }
            catch
            {
                return "";
            }

        }

        public string PPT_to_Text(string path)
        {
            try
			{
	            string str = string.Empty;

	            int[] running = Process.GetProcessesByName("powerpnt").Select(p => p.Id).ToArray();
        	    Microsoft.Office.Interop.PowerPoint.Application ppt_app = new Microsoft.Office.Interop.PowerPoint.Application();
	            // Opens the file not read-only, as a titled document, with a visible window.
	            Microsoft.Office.Interop.PowerPoint.Presentation ppt_prs = ppt_app.Presentations.Open(path, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoFalse, Microsoft.Office.Core.MsoTriState.msoTrue);

	            // Slides is indexed from 1, hence i + 1; each shape whose text frame holds text
	            // adds that text and a newline.
	            for (int i = 0; i < ppt_prs.Slides.Count; i++)
	            {
		            foreach (Microsoft.Office.Interop.PowerPoint.Shape shape in ppt_prs.Slides[i + 1].Shapes)
		            {
			            if (shape.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue)
			            {
				            if (shape.TextFrame.HasText == Microsoft.Office.Core.MsoTriState.msoTrue)
				            {
					            str = str + shape.TextFrame.TextRange.Text + "\n";
				            }
			            }
		            }
	            }

	            ppt_prs.Close();
	            ppt_app.Quit();

                Process[] procs = Process.GetProcessesByName("powerpnt").Where(p => !running.Contains(p.Id)).ToArray();

                for (int i = 0; i < procs.Count(); i++)
                {
                    procs[i].Kill();
                }

	            return str;
			}
			catch
			{
				return "";
			}
        }

        public string PDF_to_Text(string path)
        {
            org.apache.pdfbox.pdmodel.PDDocument pdfDocument = null;

            try
            {
                // If load throws, pdfDocument stays null and finally skips close; otherwise close
                // runs after getText has produced the return value.
                pdfDocument = org.apache.pdfbox.pdmodel.PDDocument.load(path);
                org.apache.pdfbox.util.PDFTextStripper stripper = new org.apache.pdfbox.util.PDFTextStripper();
                return stripper.getText(pdfDocument);
                
            }
            catch
            {
                return string.Empty;
            }
            finally
            {
                if (pdfDocument != null)
                {
                    pdfDocument.close();
                }
            }
        }

         public string Excel_to_Text(string filePath)
         {
             try
			 {
            
            //for excel file only extracted data
            string str = "";

            int[] running = Process.GetProcessesByName("excel").Select(p => p.Id).ToArray();
            Excel.Application excel = new Excel.Application();
            Excel.Workbook workbook;
            object miss = System.Type.Missing;
         
			try
			{
            // If the normal open throws, the file is opened again with xlExtractData so Excel
            // recovers just the data.
            workbook = excel.Workbooks.Open(filePath, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss);
			}
			catch (Exception)
			{
				//if file is damaged came open try
				workbook = excel.Workbooks.Open(filePath, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, miss, Excel.XlCorruptLoad.xlExtractData);
			}

            // for read only directory
            FileInfo info = new FileInfo(filePath);
            // Sets the source file's attributes to Normal, clearing flags such as ReadOnly on the
            // file itself.
            info.Attributes = FileAttributes.Normal;

            //divide by sheet
            foreach (Excel.Worksheet worksheet in workbook.Worksheets)
            {
                //counts used row & column
                Excel.Range excelRange = ((Excel.Worksheet)workbook.Worksheets[worksheet.Name]).UsedRange;  //Read the information that the sheet has used. 	
                int rowCount = excelRange.Rows.Count; //Read the information that the sheet has used the row number. 	
                // For a used range B3:D7, Row is 3 and rowCount 5, so the row loop visits rows 3
                // to 36; cells past row 7 read as empty and are skipped.
                int colCount = excelRange.Columns.Count; //Read the information that the sheet has used the column number. 	

                //read row data of used range
                for (int i = excelRange.Row; i < excelRange.Row + rowCount + 29; i++) //for 1st line 
                {
                    // j is zero-based for englishCounter: with Column 2 and colCount 3, j runs 1
                    // to 3, naming columns B, C and D, as in address B3.
                    for (int j = excelRange.Column - 1; j < excelRange.Column - 1 + colCount; j++)
                    {
						//read the data stored in each cell of a row.
                        string excelVal = worksheet.Range[englishCounter(j) + i.ToString(), englishCounter(j) + i.ToString()].Text;
                        // Line breaks inside a cell's displayed text are removed so each value
                        // stays on one line.
                        while (excelVal.Contains("\n"))
                        {
                            excelVal = excelVal.Replace("\n", "");
                        }

                        if (excelVal != "")
                        {
                            str = str + excelVal + ",";
                        }
                    }
                }
            }
            // Drops the trailing comma, so cells a and b give a,b; commas at the very ends of the
            // first or last value's own text go too.
            str = str.Trim(',');

            // Marking the workbook saved lets Close finish without a save prompt.
            workbook.Saved = true;
            workbook.Close(miss, miss, miss);
            excel.Quit();

            Process[] procs = Process.GetProcessesByName("excel").Where(p => !running.Contains(p.Id)).ToArray();

                for (int i = 0; i < procs.Count(); i++)
                {
                    procs[i].Kill();
                }


            return str.Trim(',');

			 }
			 catch {}
             
            
			return string.Empty;

        }

        /// <summary>
        /// Builds a bijective base-26 column name: each pass decrements num, takes num % 26 as the
        /// next letter from the right, then divides. For 27, num becomes 28, then 27 % 26 = 1 gives
        /// B and num 1, then 0 gives A, so the result is AB; 0 gives A, 25 gives Z, and a negative
        /// index gives an empty string.
        /// </summary>
        public string englishCounter(int num)
        {
            string name = string.Empty;
            num++;
            while (num > 0)
            {
                num--;
                name = Convert.ToChar(num % 26 + 65).ToString() + name;
                num /= 26;
            }
            return name;
        }

    }
}
