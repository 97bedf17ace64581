using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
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
        // 5000 zero bytes check a file larger than the first one, which compresses well.
        File.WriteAllBytes(Path.Combine(src, "b.jpg"), new byte[5000]);
        // The *.jpg pattern must leave this file out of the archive.
        File.WriteAllText(Path.Combine(src, "skip.txt"), "x");

        ZipHelper.ZipFolder(src, "*.jpg", zip);
        Assert.True(ZipHelper.IsValidArchive(zip));
        ZipHelper.ExtractArchive(zip, dst);

        // Only the names are compared, sorted, because Directory.GetFiles does not promise an
        // order.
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

    [Fact]
    public void DesCiphersRestoreTextAndFilesOfAnyLength()
    {
        // 13 characters is not a multiple of the 8-byte DES block, so the padding has to be
        // removed on decryption.
        Assert.Equal("thirteen char", DesCipher.DecryptString(DesCipher.EncryptString("thirteen char")));
        Assert.Equal("thirteen char", DesCrypto.DecryptString(DesCrypto.EncryptString("thirteen char")));
        string dir = Path.Combine(Path.GetTempPath(), "destest" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        string plain = Path.Combine(dir, "plain"), crypt = Path.Combine(dir, "crypt"), back = Path.Combine(dir, "back");
        // 11 bytes, again not a multiple of 8.
        File.WriteAllBytes(plain, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 });
        DesCipher.EncryptFile(plain, crypt);
        DesCipher.DecryptFile(crypt, back);
        Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(back));
        DesCrypto.EncryptFile(plain, crypt);
        DesCrypto.DecryptFile(crypt, back);
        Assert.Equal(File.ReadAllBytes(plain), File.ReadAllBytes(back));
    }

    [Fact]
    public void FormRequestSendsTheSameBodyWhenARequestIsRetried()
    {
        // Port 0 lets the system pick a free port. The listener is stopped so that HttpListener
        // can bind to that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        HttpListener server = new HttpListener();
        server.Prefixes.Add(url);
        server.Start();
        string[] bodies = new string[2];
        Task serving = Task.Run(() =>
        {
            for (int i = 0; i < 2; i++)
            {
                HttpListenerContext context = server.GetContext();
                bodies[i] = new StreamReader(context.Request.InputStream).ReadToEnd();
                // The first request gets 500 and the second gets 200.
                context.Response.StatusCode = i == 0 ? 500 : 200;
                context.Response.Close();
            }
        });
        FormRequest request = new FormRequest();
        request.AddField("command", "update");
        // HttpWebRequest throws WebException on a 500. The second Post on the same object must
        // send the body again, unchanged.
        Assert.Throws<WebException>(() => request.Post(url));
        request.Post(url);
        serving.Wait(10000);
        server.Stop();
        Assert.Contains("name=\"command\"", bodies[0]);
        Assert.Equal(bodies[0], bodies[1]);
    }

    [Fact]
    public void ImageFieldsReadBackWholeAndANullFieldAsNull()
    {
        // A 100x100 bitmap file is 30054 bytes: 117 chunks of 256 and 102 bytes over.
        Bitmap page = new Bitmap(100, 100);
        // BMP rows are stored bottom-up, so pixel 99 of row 0 is the last 3 bytes of the file,
        // inside the 102-byte remainder that the chunked reader must not drop.
        page.SetPixel(99, 0, Color.Red);
        MemoryStream file = new MemoryStream();
        page.Save(file, ImageFormat.Bmp);
        DataTable table = new DataTable();
        table.Columns.Add("picture", typeof(byte[]));
        table.Rows.Add(file.ToArray());
        table.Rows.Add(DBNull.Value);

        using (DataTableReader reader = table.CreateDataReader())
        {
            reader.Read();
            Bitmap read = new Bitmap(ImageHelper.ReadImageInChunks(reader, 0));
            Assert.Equal(Color.Red.ToArgb(), read.GetPixel(99, 0).ToArgb());
        }
        // A DBNull field gives null, not an empty image.
        Assert.Null(ImageHelper.ReadImageFromRow(table.Rows[1], 0));
    }
}
