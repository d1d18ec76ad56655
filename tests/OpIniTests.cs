using System.IO;
using FilesHandler;
using Xunit;

public class OpIniTests
{
    private readonly OP_INI ini = new OP_INI();

    [Fact]
    public void DesRoundTripGivesTheSameBytesBack()
    {
        string source = Path.GetTempFileName(), encrypted = source + ".des", decrypted = source + ".out";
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
        Assert.False(ini.desDecryptFile(plain, plain + ".out"));
    }
}
