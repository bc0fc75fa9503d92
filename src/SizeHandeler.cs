using UnityEngine;
using UnityEngine.UI;

public class SizeHandeler : MonoBehaviour
{
    public int CurrentSize;

    public Scrollbar _scrollbar;
    public Text ValText;
    // Start is called before the first frame update
    void Start()
    {
        UpdateValue();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateValue()
    {
        // Scrollbar 0..1 truncated to 0..10, e.g. 0.55 gives 5; only a full bar gives 10.
        CurrentSize = (int)(_scrollbar.value * 10);
        ValText.text = CurrentSize.ToString();
    }
}
