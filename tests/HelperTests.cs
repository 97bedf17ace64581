using System.IO;
using Xunit;

public class HelperTests
{
    [Fact]
    public void ZipFolderPacksEveryPageAndExtractsBack()
    {
        string dir = Path.Combine(Path.GetTempPath(), "ziptest" + Path.GetRandomFileName());
        string src = Path.Combine(dir, "pages"), dst = Path.Combine(dir, "out"), zip = Path.Combine(dir, "all.zip");
        Directory.CreateDirectory(src);
        File.WriteAllBytes(Path.Combine(src, "a.jpg"), new byte[] { 1, 2, 3 });
        File.WriteAllBytes(Path.Combine(src, "b.jpg"), new byte[5000]);
        File.WriteAllText(Path.Combine(src, "skip.txt"), "x");

        ZipHelper.ZipFolder(src, "*.jpg", zip);
        Assert.True(ZipHelper.IsValidArchive(zip));
        ZipHelper.ExtractArchive(zip, dst);

        string[] names = System.Array.ConvertAll(Directory.GetFiles(dst), Path.GetFileName);
        System.Array.Sort(names);
        Assert.Equal(new[] { "a.jpg", "b.jpg" }, names);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(dst, "a.jpg")));
        Assert.Equal(5000, new FileInfo(Path.Combine(dst, "b.jpg")).Length);
    }

    [Fact]
    public void AesCipherHidesTextAndRestoresIt()
    {
        string secret = AesCipher.EncryptText("p@ss word");
        Assert.NotEqual("p@ss word", secret);
        Assert.Equal("p@ss word", AesCipher.DecryptText(secret));
    }
}
