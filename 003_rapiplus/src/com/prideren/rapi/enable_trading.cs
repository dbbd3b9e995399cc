/*
 * Handles an admin page request that switches trading on in the engine and writes a text reply to
 * the output message.
 */
using System;
using System.Text;
using com.prideren.zenberix.om;

namespace com.prideren.rapi
{
    internal class enable_trading : BasePage
    {
        public enable_trading()
        {
        }

        protected internal override void runPage(REngine oEngine, ZENBERIXVerse oVerse, String sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, String sLang)
        {
            OMNM oNM = new OMNM();
            StringBuilder sb = new StringBuilder();

            // When trading is already on, the flag is left alone, no alert is sent, and only the
            // reply text differs.
            if (oEngine.TradingEnabled == false)
            {
                // Turn trading on.
                oEngine.TradingEnabled = true;

                // The alert is raised only when a trading system connection exists; the flag is
                // set either way.
                if (oEngine.TsConn != null)
                {
                    AlertInfo alertInfo = new AlertInfo();
                    alertInfo.AlertType = AlertType.TradingEnabled;
                    alertInfo.ConnectionId = ConnectionId.TradingSystem;
                    alertInfo.Message = "Trading has been enabled by a system administrator.";
                    oEngine.invokeAlertCb(alertInfo);
                }

                sb.AppendFormat("Trading has been enabled.\n");
                // Both branches put the reply text in field 20008 of a fresh message and append it
                // to the write message.
                oNM.OMaddData(20008, sb.ToString());
                oWriteMsg.OMappendMsg(oNM.OMwriteMsg());
            }
            else
            {
                sb.AppendFormat("Trading was already enabled.\n");
                oNM.OMaddData(20008, sb.ToString());
                oWriteMsg.OMappendMsg(oNM.OMwriteMsg());
            }
        }
    }
}
