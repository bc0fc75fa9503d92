/*
 * Reports whether a string holds Arabic script by testing it against a fixed set of Arabic
 * letters.
 */
using UnityEngine;

public static class isArabicText
{
	
		/// <summary>
		/// Returns true as soon as any listed letter, the tatweel or a lam-alef pair occurs
		/// anywhere, so mixed text with a single Arabic letter counts as Arabic. An empty string
		/// returns false and a null one throws.
		/// </summary>
		public static bool Check(string aText)
		{
			return (aText.Contains("أ")||
				aText.Contains("ا")||
				aText.Contains("إ")||
				aText.Contains("آ")||
				aText.Contains("ـ")||
				aText.Contains("ب")||
				aText.Contains("ت")||
				aText.Contains("ث")||
				aText.Contains("ج")||
				aText.Contains("ح")||
				aText.Contains("خ")||
				aText.Contains("د")||
				aText.Contains("ذ")||
				aText.Contains("ر")||
				aText.Contains("ز")||
				aText.Contains("س")||
				aText.Contains("ش")||
				aText.Contains("ص")||
				aText.Contains("ض")||
				aText.Contains("ط")||
				aText.Contains("ظ")||
				aText.Contains("ع")||
				aText.Contains("غ")||
				aText.Contains("ف")||
				aText.Contains("ق")||
				aText.Contains("ك")||
				aText.Contains("ل")||
				aText.Contains("م")||
				aText.Contains("ن")||
				aText.Contains("ه")||
				aText.Contains("و")||
				aText.Contains("ي")||
				aText.Contains("لأ")||
				aText.Contains("م")||
				aText.Contains("لا")||
				aText.Contains("ى")||
				aText.Contains("ء"));
			
		}

	
}
