// Stands in for Microsoft Word's interop (Microsoft.Office.Interop.Word), which needs Word itself:
// only what fileType calls. A .docx is read with NPOI.
using System.IO;
using System.Windows.Forms;
using NPOI.XWPF.Extractor;
using NPOI.XWPF.UserModel;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Documents Documents = new Documents();
    }

    public class Documents
    {
        /// <summary>
        /// FileName alone is used and is read as .docx only, where Word takes the other arguments
        /// and also opens .doc.
        /// </summary>
        public _Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            using (FileStream stream = File.OpenRead((string)FileName))
            {
                string text = new XWPFWordExtractor(new XWPFDocument(stream)).Text;
                return new _Document { ActiveWindow = new Window { Selection = new Selection { Story = text.Replace("\n", "\r\n") } } };
            }
        }
    }

    public class _Document
    {
        public Window ActiveWindow;

        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
        }
    }

    public class Window
    {
        public Selection Selection;
    }

    public class Selection
    {
        public string Story;
        private string selected = string.Empty;

        public void WholeStory()
        {
            selected = Story;
        }

        // As Word does, the selected text goes on the clipboard.
        public void Copy()
        {
            Clipboard.SetDataObject(selected, true);
        }
    }
}
