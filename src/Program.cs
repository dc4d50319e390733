/*
 * Packs a chosen .fnt file and a .png file into one output file. Main asks for both inputs and an
 * output path through file dialogs, while generateOutput builds the combined bytes and uses
 * getSize for each file's length header.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
namespace FntCombiner
{
    class Program
    {
        /// <summary>
        /// The Windows Forms file dialogs need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            using (OpenFileDialog openFntDialog = new OpenFileDialog())
            {
                openFntDialog.Filter = "fnt files|*.fnt";
                // Cancelling any of the three dialogs ends the program without writing anything.
                if (openFntDialog.ShowDialog() != DialogResult.OK)
                    return;
                using (OpenFileDialog openPngDialog = new OpenFileDialog())
                {
                    openPngDialog.Filter = "png files|*.png";
                    openPngDialog.InitialDirectory = Path.GetDirectoryName(openFntDialog.FileName);
                    if (openPngDialog.ShowDialog() != DialogResult.OK)
                        return;
                    // Both inputs are read here, before the save dialog, so they are read even if
                    // saving is then cancelled.
                    byte[] bufFinal = generateOutput(openFntDialog.FileName, openPngDialog.FileName);
                    using (SaveFileDialog outputfntDialog = new SaveFileDialog())
                    {
                        outputfntDialog.Filter = "fnt files|*.fnt";
                        outputfntDialog.InitialDirectory = openPngDialog.InitialDirectory;
                        // Defaults to the input font's path, so accepting unchanged overwrites
                        // that file.
                        outputfntDialog.FileName = openFntDialog.FileName;
                        if (outputfntDialog.ShowDialog() != DialogResult.OK)
                            return;
                        File.WriteAllBytes(outputfntDialog.FileName, bufFinal);
                    }
                }
            }
        }

        static byte[] generateOutput(string strFontFilename, string strPngFilename)
        {
            List<byte> combinedData = new List<byte>();
            // Layout: byte 0x01, font length (4 bytes), png length (4 bytes), font bytes, png
            // bytes; e.g. a 300-byte font gives 2C 01 00 00 on little-endian machines.
            combinedData.Add(0x01);
            combinedData.AddRange(getSize(strFontFilename));
            combinedData.AddRange(getSize(strPngFilename));
            combinedData.AddRange(File.ReadAllBytes(strFontFilename));
            combinedData.AddRange(File.ReadAllBytes(strPngFilename));
            return combinedData.ToArray();
        }

        static byte[] getSize(string strFileName)
        {
            FileInfo fi = new FileInfo(strFileName);
            // BitConverter uses the machine's byte order, and Int32.Parse throws OverflowException
            // for files of 2 GiB or more.
            return BitConverter.GetBytes(Int32.Parse(fi.Length.ToString()));
        }
    }
}
