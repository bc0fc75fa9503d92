/*
 * Logs traces and appends them to an on-screen Text, and can drop a text up to its first newline.
 */
using System.Xml;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;    // input/output


public class XmlReader : MonoBehaviour {
	public Text TraceTXT;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Awake()
	{
	}

	void Trace(string txt)
	{
		Debug.Log(txt);
		if (TraceTXT.text == "")	TraceTXT.text = txt;
		else TraceTXT.text = TraceTXT.text + "\n" + txt;
	}

	/// <summary>
	/// When no newline is found, IndexOf gives -1. With a two-character NewLine the first character
	/// is then dropped, and with a one-character NewLine the whole text is returned.
	/// </summary>
	string removeFirtstNewLineInString (string oldText)
	{
		int indexOfNewLine = oldText.IndexOf (Environment.NewLine);
		return oldText.Substring (indexOfNewLine + Environment.NewLine.Length);
	}
}
