/*
 * Lists every key and value pair in the verse's object store as text appended to the reply. Each
 * part is rendered through string concatenation, and a blank line follows each pair. An empty
 * store appends empty text.
 */
using System;
using System.Text;
using System.Collections;

using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
 
  internal class display_object_store : OMPage {

    public display_object_store() 
    {
	}
    
    public override void OMrunPage(ZENBERIXVerse oVerse,String sDeviceName,OMNM oReadNM,OMMessage oWriteMsg,String sLang)
	{
	  IDictionaryEnumerator iter;
      StringBuilder sbOut;
      OMNM oNM;

      iter = null;
      sbOut = new StringBuilder();
      oNM = new OMNM();
      
      iter = oVerse.OMgetObjectStore().GetEnumerator();
      while (iter.MoveNext() )
      {
        sbOut.Append("  Key : " + iter.Key + "\n");
        sbOut.Append("Value : " + iter.Value + "\n\n");
      }
      OMPage.appendText(oWriteMsg, oNM, sbOut.ToString());  
    }   
  }

}
