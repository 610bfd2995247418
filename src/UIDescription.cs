/*
 * Popup that shows a name and a description, given as two string arguments when it opens.
 */
using UnityEngine;

public class UIDescription : UIWin
{
     private UILabel labelName;
     private UILabel labelDescription;
     private string strName;
     private string strDescription;
     
     protected override void OnInit()
     {
         base.OnInit();
         InitItem();
     }

     private void InitItem()
     {
         labelName = transform.Find("pop/name").GetComponent<UILabel>();
         labelDescription = transform.Find("pop/description").GetComponent<UILabel>();
     }

     protected override void OnOpen(object[] args)
     {
         base.OnOpen(args);
         // Needs exactly two arguments, otherwise the labels keep their old text. An entry that is
         // not a string becomes null through the as cast.
         if (args.Length != 2)
            return;
		strName = args[0] as string;
        strDescription = args[1] as string;
        UpdateDisplay();	
     }

    private void UpdateDisplay()
     {
        labelName.text = strName;
        labelDescription.text = strDescription;
     }
}
