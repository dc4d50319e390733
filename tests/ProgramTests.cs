/*
 * Tests the combiner's non-public static helpers by calling them through reflection. One test
 * checks the combined byte layout built from a small font text file and an eight-byte PNG
 * signature; the other expects a 2 GiB file to make getSize throw OverflowException. Each test
 * deletes its temp files in a finally block.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;
namespace FntCombiner.Tests
{
    public class ProgramTests
    {
        static object invoke(string strMethod, params object[] args)
        {
            // The assembly-qualified name lets Type.GetType load the type from the FntCombiner
            // assembly, and the flags restrict lookup to non-public static members.
            MethodInfo method = Type.GetType("FntCombiner.Program, FntCombiner")
                .GetMethod(strMethod, BindingFlags.NonPublic | BindingFlags.Static);
            return method.Invoke(null, args);
        }

        [Fact]
        public void GenerateOutputWritesHeaderThenFontThenImage()
        {
            string strFont = Path.GetTempFileName();
            string strPng = Path.GetTempFileName();
            try
            {
                byte[] font = System.Text.Encoding.ASCII.GetBytes("info face=\"A\" size=8\n");
                byte[] png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
                File.WriteAllBytes(strFont, font);
                File.WriteAllBytes(strPng, png);
                // The expected header is 0x01 followed by each length as four little-endian bytes;
                // casting to byte works only because both lengths are under 256. Here it is 0x01,
                // 21,0,0,0, 8,0,0,0.
                byte[] expected = new byte[] { 0x01, (byte)font.Length, 0, 0, 0, (byte)png.Length, 0, 0, 0 };
                Array.Resize(ref expected, 9 + font.Length + png.Length);
                font.CopyTo(expected, 9);
                png.CopyTo(expected, 9 + font.Length);
                Assert.Equal(expected, (byte[])invoke("generateOutput", strFont, strPng));
            }
            finally
            {
                File.Delete(strFont);
                File.Delete(strPng);
            }
        }

        [Fact]
        public void GetSizeRejectsFilesOfTwoGiBOrMore()
        {
            string strBig = Path.GetTempFileName();
            try
            {
                using (FileStream fs = new FileStream(strBig, FileMode.Open))
                    fs.SetLength(2L * 1024 * 1024 * 1024);
                Exception ex = Record.Exception(() => invoke("getSize", strBig));
                // Mono throws the method's own exception from Invoke; .NET Framework wraps it.
                if (ex is TargetInvocationException)
                    ex = ex.InnerException;
                Assert.IsType<OverflowException>(ex);
            }
            finally
            {
                File.Delete(strBig);
            }
        }
    }
}
