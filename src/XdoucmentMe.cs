/*
 * Parses the XML text asset at Resources path xml/UnitsData. It traces the number of Unit elements
 * under the root and each one's U_Name value, both to the log and to an on-screen Text.
 */
using System.Xml.Linq;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;    // input/output

public class XdoucmentMe : MonoBehaviour {

	public Text TraceTXT;
	void Start () {
		XDocument doc = XDocument.Parse ((Resources.Load("xml/UnitsData") as TextAsset).text);
		Trace (doc.Root.Elements ("Unit").Count().ToString ());
		foreach (var element in doc.Root.Elements("Unit"))
			Trace(element.Element("U_Name").Value);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void Trace(string txt)
	{
		Debug.Log(txt);
		if (TraceTXT.text == "")	TraceTXT.text = txt;
		else TraceTXT.text = TraceTXT.text + "\n" + txt;
	}
}
