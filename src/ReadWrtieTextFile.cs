/*
 * Reads, writes and checks text files in Application.persistentDataPath, adding extintion to each
 * name, so "notes" becomes persistentDataPath/notes.txt. Reading returns the whole file. Writing
 * ends the data with a newline and replaces the file, unless AppandTxt is true, in which case it
 * adds to the end.
 */
using System.IO;
using UnityEngine;

public static class ReadWrtieTextFile
{
    public static string extintion = ".txt";

    public static bool IsFileFound(string filename)
    {
        string FilePath = Application.persistentDataPath + "/" + filename + extintion;
        Debug.Log("------------------> Check File Existence: " + FilePath);
        return File.Exists(FilePath);
    }

    public static string ReadTxtFile(string filename)
    {
        string FilePath = Application.persistentDataPath + "/" + filename + extintion;
        Debug.Log("------------------> Try To Read File From: " + FilePath);

        StreamReader theReader = new StreamReader(FilePath);
        string theData = theReader.ReadToEnd();
        theReader.Close();
        return theData;

    }

    public static void WriteTxtFile(string filename, string Data, bool AppandTxt = false)
    {
        string FilePath = Application.persistentDataPath + "/" + filename + extintion;

        Debug.Log("------------------> Try To Write File To: " + FilePath);

        StreamWriter theWriter = new StreamWriter(FilePath, AppandTxt);
        theWriter.WriteLine(Data);
        theWriter.Close();

    }
}
