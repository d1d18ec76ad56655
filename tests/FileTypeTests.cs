/*
 * Checks the fileType extractors against sample files in a data folder beside the test binary,
 * each compared with fixed expected text. Further tests cover column naming, missing files, and
 * whether processes named like Office programs survive extraction.
 */
using System;
using System.Diagnostics;
using System.IO;
using ReadFile;
using Xunit;

public class FileTypeTests
{
    private readonly fileType reader = new fileType();

    private static string Sample(string name)
    {
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
    }

    [Fact]
    public void WordGivesBothParagraphsThroughTheClipboard()
    {
        Assert.Equal("Hello from the first paragraph.\r\nSecond paragraph.\r\n", reader.Word_to_Text(Sample("sample.docx")));
    }

    [Fact]
    public void PowerPointGivesEachSlideInOrder()
    {
        // Paragraphs of one slide are joined by \r, as ReadShape does, and each slide ends with
        // \n.
        Assert.Equal("First slide\rsecond line\nSecond slide\n", reader.PPT_to_Text(Sample("sample.pptx")));
    }

    [Fact]
    public void PdfGivesEveryPageInOrder()
    {
        string text = reader.PDF_to_Text(Sample("sample.pdf"));
        // Splitting on Environment.NewLine and dropping empty pieces leaves just the two page
        // texts, whatever blank lines lie between them.
        Assert.Equal(new[] { "Hello from the first paragraph.", "Second paragraph on page two." },
            text.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
    }

    [Theory]
    [InlineData("sample.xlsx")]
    [InlineData("sample.xls")]
    [InlineData("offset.xlsx")]
    public void ExcelJoinsTheShownCellsOfEverySheet(string name)
    {
        // All three workbooks must give the same comma-joined values, .xls and .xlsx alike.
        Assert.Equal("apple,42,pear,kiwi,7", reader.Excel_to_Text(Sample(name)));
    }

    [Fact]
    public void OfficeProgramsTheUserHasOpenKeepRunning()
    {
        Process[] open = Array.ConvertAll(new[] { "WINWORD", "powerpnt", "excel" }, name =>
        {
            // Copies /bin/sleep under each Office process name and runs it for 60 seconds, so the
            // assertion fails if extraction ends any of them.
            File.Copy("/bin/sleep", Sample(name), true);
            return Process.Start(Sample(name), "60");
        });
        reader.Word_to_Text(Sample("sample.docx"));
        reader.PPT_to_Text(Sample("sample.pptx"));
        reader.Excel_to_Text(Sample("sample.xlsx"));
        Assert.All(open, program => Assert.False(program.HasExited));
        Array.ForEach(open, program => program.Kill());
    }

    [Fact]
    public void EnglishCounterNamesColumnsAsExcelDoes()
    {
        // Zero-based: 701 is 26×26+25 and gives ZZ, the last two-letter name, so 702 rolls over to
        // AAA.
        Assert.Equal(new[] { "A", "Z", "AA", "ZZ", "AAA" }, Array.ConvertAll(new[] { 0, 25, 26, 701, 702 }, reader.englishCounter));
    }

    [Fact]
    public void AMissingFileGivesNoText()
    {
        string missing = Sample("missing");
        // Each extractor gives an empty string for a missing file instead of throwing.
        Assert.Equal("", reader.Word_to_Text(missing + ".docx"));
        Assert.Equal("", reader.PPT_to_Text(missing + ".pptx"));
        Assert.Equal("", reader.PDF_to_Text(missing + ".pdf"));
        Assert.Equal("", reader.Excel_to_Text(missing + ".xlsx"));
    }
}
