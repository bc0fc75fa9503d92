/*
 * Static fields hold shared IDs and a count that persist across scene loads for the app's
 * lifetime.
 */
using UnityEngine;

public static class iStaticVars {

    public static string CurrentXmlFolderID = "0";
    public static string CurrenteBookFolderID = "1";
	public static string TraceBoardLangID  = "1";
	public static string ColoringBoardID  = "0";
	public static int CurrentTraceCount  = 26;
}
