// Stands in for PDFBox 1.8.9 built for .NET (org.apache.pdfbox), which no registry serves:
// only what fileType calls, handing on to PdfPig.
using System;
using System.Text;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;
using UglyToad.PdfPig.DocumentLayoutAnalysis.TextExtractor;

namespace org.apache.pdfbox.pdmodel
{
    public class PDDocument
    {
        public PdfDocument Document;

        public static PDDocument load(string path)
        {
            return new PDDocument { Document = PdfDocument.Open(path) };
        }

        public void close()
        {
            Document.Dispose();
        }
    }
}

namespace org.apache.pdfbox.util
{
    public class PDFTextStripper
    {
        // Every page's text, in order.
        public string getText(pdmodel.PDDocument document)
        {
            StringBuilder text = new StringBuilder();
            foreach (Page page in document.Document.GetPages())
            {
                text.Append(ContentOrderTextExtractor.GetText(page)).Append(Environment.NewLine);
            }
            return text.ToString();
        }
    }
}
