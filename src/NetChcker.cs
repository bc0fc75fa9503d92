/*
 * Keeps a static flag for internet access by fetching a fixed page and checking its opening text.
 * Check counts its own calls and runs CheckNow on every timerInterval-th one. CheckNow cuts that
 * interval to 300 after a failure and sets it back to 3000 after a success, so a lost connection
 * is tested again sooner.
 */
using System.Net;
using System.IO;
using UnityEngine.Video;
using UnityEngine;

public static class NetChcker
{
    public static bool NetFound = false;

    private static string HtmlText;
    private static int defoultTimerInterval = 3000;
    private static int MiniTimerInterval = 300;

    public static int timerInterval = defoultTimerInterval;

    // The address that CheckNow asks.
    public static string CheckAddress = "http://google.com";

    private static int timer = 0;
    /// <summary>
    /// The request is synchronous, so the caller waits for the whole network round trip.
    /// </summary>
    public static bool CheckNow()
    {
        HtmlText = GetHtmlFromUri(CheckAddress);
        if (HtmlText == "")
        {
            //No connection
            NetFound = false;
            NetNotFound();
        }
        else if (!HtmlText.Contains("schema.org/WebPage"))
        {
            //Redirecting since the beginning of googles html contains that 
            //phrase and it was not found
            NetFound = false;
            NetNotFound();
        }
        else
        {
            //success
            NetFound = true;
            NetIsFound();
        }

        return NetFound;
    }

    private static void NetIsFound()
    {
        timerInterval = defoultTimerInterval;
    }

    private static void NetNotFound()
    {
        timerInterval = MiniTimerInterval;
    }

    public static void Check()
    {
        timer++;

        Debug.Log(timer.ToString() + " : " + timerInterval.ToString() + " : " + (timer % timerInterval).ToString());

        if ((timer % timerInterval) == 0)
        {
            CheckNow();

            Debug.Log("DetectNet Called.............................................." + "@ " + timer.ToString());

            // Resetting to 1 rather than 0 means the next check comes after interval minus one
            // further calls, for example 2999 with the default interval.
            timer = 1;
        }
    }

    private static string GetHtmlFromUri(string resource)
    {
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                // Only status codes 200 to 298 count as success. Any other status leaves the
                // result empty, and any exception also returns an empty string.
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader sr = new StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document feel free to 
                        //adjust (probably stay under 300)
                        char[] cs = new char[80];
                        sr.Read(cs, 0, cs.Length);
                        // All 80 slots are appended, so a response shorter than that is padded
                        // with null characters rather than trimmed.
                        foreach (char ch in cs)
                        {
                            html += ch.ToString();
                        }
                    }
                }
            }
        }
        catch
        {
            return "";
        }
        return html;
    }
}
