/*
 * Page that resets the meters of each watch in the list returned by the named stream engine. It
 * writes nothing to the reply and fails through getEngine if the engine can't be resolved.
 */
using System;

using OMNM = com.prideren.zenberix.om.OMNM;
using ZENBERIXVerse = com.prideren.zenberix.om.ZENBERIXVerse;
using OMMessage = com.prideren.zenberix.om.OMMessage;

namespace com.prideren.zenberix.ose
{
    internal class reset_watch_meters : ZenberixStreamEnginePage
	{
        public reset_watch_meters()
        {
        }

        public override void OMrunPage (ZENBERIXVerse oVerse ,
                                      System.String sDeviceName ,
                                      OMNM oReadNM ,
                                      OMMessage oWriteMsg ,
                                      System.String sLang)
      {
         ZenberixStreamEngine oEngine = getEngine(oVerse , oReadNM);
         System.Collections.IList watchList = oEngine.getWatchList ();
			for (int i=0; i<watchList.Count; i++)
			{
				((WatchInfo) watchList[i]).resetMeters ();
			}
      }
   }
}
