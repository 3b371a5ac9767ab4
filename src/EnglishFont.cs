/*
 * When the language is English, gives every child label, inactive ones too, the English font and
 * raises it by a quarter of its x scale.
 */
using UnityEngine;

public class EnglishFont : MonoBehaviour 
{
	public UIFont enFont;
	
	void Start () 
	{
	    if(Localization.instance.currentLanguage == "English")
		{
			UILabel[] allLabels = GetComponentsInChildren<UILabel>(true);
			for(int i=0;i<allLabels.Length;i++)
			{
				if(allLabels[i].font!=enFont)
				{
					allLabels[i].font=enFont;
					allLabels[i].transform.localPosition += Vector3.up*(allLabels[i].transform.localScale.x*0.25f);
				}
			}
		}
	}
}
