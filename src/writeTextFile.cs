/*
 * Standalone entry point that writes a header, a separator line and the current local date and
 * time to version.txt in the working directory, overwriting any existing file.
 */
using System;
using System.IO;

class writeTextFile
{
    public static void Main()
    {

        using (StreamWriter outputFile = new StreamWriter("version.txt"))
        {
            outputFile.Write("This is the ");
            outputFile.WriteLine("header for the file.");
            outputFile.WriteLine("-------------------");
            outputFile.Write("The date is: ");
            outputFile.WriteLine(DateTime.Now);
        }
    }
}
