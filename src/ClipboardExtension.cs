using UnityEngine;

public static class ClipboardExtension
{
    /// <summary>
    /// To string, using Unity's builtin copy functionality into your clipboard
    /// </summary>
    /// <param name="str"></param>
    public static void CopyToClipboard(this string str)
    {
        // Writes to the system clipboard; as an extension it reads as someText.CopyToClipboard().
        GUIUtility.systemCopyBuffer = str;
    }
}
