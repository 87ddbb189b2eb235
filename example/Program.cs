/*
 * Checks the version, initializes the engine, recognizes the file named by the second argument
 * and, on a zero status, prints each field and the summary values; the engine is terminated on
 * both the failure and the success paths.
 */
using System;
using INVOCRLib;

// Recognises one invoice file through the component and prints what it read.
static class Program
{
    static int Main(string[] args)
    {
        if (args.Length < 2)
        {
            Console.WriteLine("usage: Example <id> <file>");
            return 1;
        }
        InvOCR ocr = new InvOCR();
        Console.WriteLine("version check: " + ocr.FpCheckVersion("1.0"));
        ocr.FpRecoInitialize();
        short status = ocr.FpAcquireRecog(args[0], args[1]);
        Console.WriteLine("status: " + status);
        if (status != 0)
        {
            ocr.FpRecoTerminate();
            return 1;
        }
        // The loop has no upper bound; it stops at the first index whose field name is empty.
        for (short i = 0; ocr.GetFpRecoFieldName(i) != ""; i++)
            Console.WriteLine(ocr.GetFpRecoFieldName(i) + " = " + ocr.GetFpRecoFieldValue(i) + " (" + ocr.GetFpRecoFieldPos(i) + ")");
        Console.WriteLine("serial number: " + ocr.GetFpRecoSerialNumber());
        Console.WriteLine("barcode: " + ocr.GetFpRecoIsBarCode());
        Console.WriteLine("VAT type: " + ocr.GetFpVatType());
        Console.WriteLine("image file: " + ocr.GetFpImageFileName());
        ocr.FpRecoTerminate();
        ocr.Release();
        ocr.AboutBox();
        return 0;
    }
}
