/*
 * Page that resets each ElseCounter of the stream engine named in the request, writing nothing to
 * the reply.
 */
using System;

using OMNM = com.prideren.zenberix.om.OMNM;
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMMessage = com.prideren.zenberix.om.OMMessage;

namespace com.prideren.zenberix.ose
{
    internal class reset_else_counters : ZenberixStreamEnginePage
	{
        public reset_else_counters()
        {
            OMsetHelp("MNM_OMNESTREAMENGINE_NAME 1 data\n");
        }

        
        public override void OMrunPage (ZENBERIXVerse oVerse ,
                                      System.String sDeviceName ,
                                      OMNM oReadNM ,
                                      OMMessage oWriteMsg ,
                                      System.String sLang)
      {
         // getEngine raises an error before any reset if the name is unknown or maps to an object
         // of another type.
         ZenberixStreamEngine oEngine = getEngine(oVerse , oReadNM);
         System.Collections.IList counters = oEngine.getElseCounters ();
			for (int i=0; i<counters.Count; i++)
			{
				((ElseCounter) counters[i]).reset ();
			}
      }
   }
}
