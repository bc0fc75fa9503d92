using UnityEngine;
using UnityEngine.UI;

public class setTextTemp : MonoBehaviour
{
    public Text tarText;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Overwrites the target label with a fixed multi-line string; each \n starts a new line.
    /// </summary>
    public void setText()
    {
        tarText.text = " \n ﺪﻤﺤﻟا ﻢﻴﺣﺮﻟا ﻦﻤﺣﺮﻟا ﻪﻠﻟا ﻢﺴﺑ \n ﻦﻤﺣﺮﻟا ﻦﻴﻤﻟﺎﻌﻟا بر ﻪﻠﻟ \n  ﻦﻳﺪﻟا مﻮﻳ ﻚﻟﺎﻣ ﻢﻴﺣﺮﻟا \n  ﻦﻴﻌﺘﺴﻧ كﺎﻳإو ﺪﺒﻌﻧ كﺎﻳإ \n  طاﺮﺻ ﻢﻴﻘﺘﺴﻤﻟا طاﺮﺼﻟا ﺎﻧﺪﻫا \n  ﺮﻴﻏ ﻢﻬﻴﻠﻋ ﺖﻤﻌﻧأ ﻦﻳﺬﻟا \n ﻦﻴﻟﺎﻀﻟا ﻻو ﻢﻬﻴﻠﻋ بﻮﻀﻐﻤﻟا ";
    }
}
