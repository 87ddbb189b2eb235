/*
 * Each test writes its invoice as a temporary file of name=value lines and drives the component
 * through initialize, recognize, read and terminate; results stay readable until Release clears
 * them, and recognition returns -1 while the engine is not initialized.
 */
using System.IO;
using INVOCRLib;
using Xunit;

// Runs through the stand-in component of stubs/ (libole32.so on LD_LIBRARY_PATH).
public class InvOCRTests
{
    /// <summary>
    /// Writes the text to a new temporary file and returns its path for use as the invoice file.
    /// </summary>
    static string Invoice(string text)
    {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return path;
    }

    [Fact]
    public void ChecksVersion()
    {
        InvOCR ocr = new InvOCR();
        Assert.Equal(1, ocr.FpCheckVersion("1.0"));
        Assert.Equal(0, ocr.FpCheckVersion("2.0"));
    }

    [Fact]
    public void RecognisesInvoiceAndReleasesResults()
    {
        string file = Invoice("Code=0441\nno field here\n销售方=某公司\nSerialNumber=A-17\nIsBarCode=1\nVatType=2\n");
        InvOCR ocr = new InvOCR();
        ocr.FpRecoInitialize();
        Assert.Equal(0, ocr.FpAcquireRecog("1", file));
        // The line without '=' yields no field, so positions follow 1-based line numbers (jumping
        // from 1 to 3), and the entry past the last field has an empty name, value and position.
        string[] fields = { "Code=0441 (1)", "销售方=某公司 (3)", "SerialNumber=A-17 (4)", "IsBarCode=1 (5)", "VatType=2 (6)", "= ()" };
        for (short i = 0; i < fields.Length; i++)
            Assert.Equal(fields[i], ocr.GetFpRecoFieldName(i) + "=" + ocr.GetFpRecoFieldValue(i) + " (" + ocr.GetFpRecoFieldPos(i) + ")");
        Assert.Equal("A-17", ocr.GetFpRecoSerialNumber());
        Assert.Equal(1, ocr.GetFpRecoIsBarCode());
        Assert.Equal(2, ocr.GetFpVatType());
        Assert.Equal(file, ocr.GetFpImageFileName());
        ocr.Release();
        Assert.Equal("", ocr.GetFpRecoFieldName(0));
        ocr.FpRecoTerminate();
    }

    [Fact]
    public void RunsThroughTheClass()
    {
        InvOCRClass ocr = new InvOCRClass();
        Assert.Equal(1, ocr.FpCheckVersion("1.0"));
        ocr.AboutBox();
    }

    [Fact]
    public void RecognitionFailsWhenEngineIsStoppedOrFileIsMissing()
    {
        string file = Invoice("Code=1\n");
        InvOCR ocr = new InvOCR();
        // FpRecoInitialize has not been called yet, so recognition returns -1; the -2 below comes
        // from a path that does not exist.
        Assert.Equal(-1, ocr.FpAcquireRecog("3", file));
        ocr.FpRecoInitialize();
        Assert.Equal(-2, ocr.FpAcquireRecog("3", file + ".missing"));
        Assert.Equal(0, ocr.FpAcquireRecog("3", file));
        ocr.FpRecoTerminate();
        Assert.Equal(-1, ocr.FpAcquireRecog("3", file));
        Assert.Equal("", ocr.GetFpRecoFieldValue(0));
    }
}
