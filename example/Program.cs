/*
 * Dispatches on the first argument to one of four commands: text extraction picked by file
 * extension, DES encryption or decryption of a file, or an INI lookup with an optional write
 * first. Each branch prints what the called method returns, and an unknown command or extension
 * prints nothing.
 */
using System;
using System.IO;
using FilesHandler;
using ReadFile;

// example text FILE | encrypt SRC DST | decrypt SRC DST | ini FILE SECTION KEY [VALUE]
public static class Program
{
    /// <summary>
    /// The Windows Forms clipboard, which Selection.Copy in the Word stub uses, needs a
    /// single-threaded apartment.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        fileType reader = new fileType();
        OP_INI ini = new OP_INI();
        switch (args[0])
        {
            case "text":
                // Lowercased so that REPORT.PDF still matches ".pdf".
                switch (Path.GetExtension(args[1]).ToLowerInvariant())
                {
                    case ".doc": case ".docx":
                        Console.WriteLine(reader.Word_to_Text(args[1]));
                        break;
                    case ".ppt": case ".pptx":
                        Console.WriteLine(reader.PPT_to_Text(args[1]));
                        break;
                    case ".pdf":
                        Console.WriteLine(reader.PDF_to_Text(args[1]));
                        break;
                    case ".xls": case ".xlsx":
                        Console.WriteLine(reader.Excel_to_Text(args[1]));
                        break;
                }
                break;
            case "encrypt":
                ini.desEncryptFile(args[1], args[2]);
                Console.WriteLine(ini.checkfile(args[2]));
                break;
            case "decrypt":
                Console.WriteLine(ini.desDecryptFile(args[1], args[2]));
                break;
            case "ini":
                if (args.Length > 4)
                {
                    // The file comes first on the command line but is passed last, after section,
                    // key and value.
                    ini.WriteiniFile(args[2], args[3], args[4], args[1]);
                }
                // The read runs after any write, so "ini app.ini Main Name Bob" prints Bob.
                Console.WriteLine(ini.ReadiniFile(args[2], args[3], args[1]));
                break;
        }
    }
}
