/*
 * Exercises OP_INI against temporary files: INI writes and reads, including an overwrite and a
 * hand-written file, and a DES round trip with its failure cases.
 */
using System.IO;
using FilesHandler;
using Xunit;

public class OpIniTests
{
    private readonly OP_INI ini = new OP_INI();

    [Fact]
    public void WrittenValuesReadBackAndAnOverwriteKeepsTheOthers()
    {
        string file = Path.GetTempFileName();
        // Deleted so that the first write has to create the file.
        File.Delete(file);

        ini.WriteiniFile("Main", "Name", "Alice", file);
        ini.WriteiniFile("Other", "Count", "3", file);

        // Rewriting Main/Name must leave the Other section's value untouched.
        ini.WriteiniFile("Main", "Name", "Bob", file);
        Assert.Equal("Bob", ini.ReadiniFile("Main", "Name", file));
        Assert.Equal("3", ini.ReadiniFile("Other", "Count", file));
    }

    [Fact]
    public void AHandWrittenFileIsReadWithSpacesAndCaseIgnored()
    {
        string file = Path.GetTempFileName();
        // Spaces pad the section name, key and value, and must be trimmed away when read.
        File.WriteAllText(file, "[ Server ]\r\n  Host  =  example.local  \r\n\r\n[Client]\r\nHost=other\r\n");

        Assert.Equal("example.local", ini.ReadiniFile("server", "HOST", file));
        Assert.Equal("other", ini.ReadiniFile("Client", "Host", file));
        // A key absent from its section reads as an empty string.
        Assert.Equal("", ini.ReadiniFile("Server", "Port", file));
    }

    [Fact]
    public void DesRoundTripGivesTheSameBytesBack()
    {
        string source = Path.GetTempFileName(), encrypted = source + ".des", decrypted = source + ".out";
        // Longer than the 8-byte DES block, so more than one block is encrypted.
        File.WriteAllText(source, "secret text, longer than one DES block");

        ini.desEncryptFile(source, encrypted);

        Assert.True(ini.checkfile(encrypted));
        Assert.NotEqual(File.ReadAllBytes(source), File.ReadAllBytes(encrypted));
        Assert.True(ini.desDecryptFile(encrypted, decrypted));
        Assert.Equal(File.ReadAllBytes(source), File.ReadAllBytes(decrypted));
    }

    [Fact]
    public void DecryptingAMissingFileOrOneNotEncryptedFails()
    {
        string plain = Path.GetTempFileName();
        File.WriteAllText(plain, "not DES output");

        Assert.False(ini.checkfile(plain + ".missing"));
        Assert.False(ini.desDecryptFile(plain + ".missing", plain + ".out"));
        // A file that is not DES output makes decryption return false instead of throwing.
        Assert.False(ini.desDecryptFile(plain, plain + ".out"));
    }
}
