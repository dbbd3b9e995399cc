/*
 * Writes the state and execution frequency of timer devices, optionally filtered by one criterion.
 * The first of device name, alias, group name or category found in the request, checked in that
 * order, becomes the filter. The device list is walked, and each device whose matching field
 * equals the filter text is passed to dumpSpecifiedDeviceInfo if it is a timer. With no filter,
 * every device is checked. A name filter stops the walk at the first match, while the other
 * filters scan the whole list.
 */
using System.Text;
using System.Collections;
using com.prideren.zenberix.callbacks;
using com.prideren.zenberix.om;

namespace com.prideren.zenberix.pages
{
    internal class display_timer_info : OMPage
    {
        public display_timer_info()
            : base()
        {
            this.OMsetHelp("[MNM_DEVICE_NAME 1 data] [MNM_DEVICE_AKA 1 data] " +
                     "[MNM_GROUP_NAME 1 data] [MNM_DEVICE_CATEGORY 1 data]");
        }

        public override void OMrunPage(ZENBERIXVerse oVerse, string sDeviceName, OMNM oReadNM, OMMessage oWriteMsg, string sLang)
        {
            StringBuilder oData = new StringBuilder(8192);

            OMNM oNM = new OMNM();
            string oParamData = "";
            string sName = null;
            OMDeviceInfo dvInfo = null;
            IEnumerator oEnum = null;
            // Holds the field id chosen as filter; it stays -1 when no optional parameter was
            // supplied.
            int criteriaType = -1;
            bool foundOneCriteria = false;
            bool dumpThis = false;
            // Set only for the device-name filter, since a name picks out one device; after the
            // first match it sets allCriteriasAreNeeded, which ends the loop.
            bool returnAfterACriteriaHasBeenSatisfied = false;
            bool allCriteriasAreNeeded = false;



            if (0 != sLang.CompareTo("english"))
            {
                return;
            }

            // get all the input parameters; they are optional.
            if (false == foundOneCriteria)
            {
                // Only the first non-empty optional parameter counts, because later blocks are
                // skipped once foundOneCriteria is true. For example, giving both a group name and
                // a category filters by group name alone.
                oParamData = OMPage.getOptParam(oReadNM, OM_FIELD_ID.DEVICE_NAME);
                if (oParamData.Length != 0)
                {
                    criteriaType = OM_FIELD_ID.DEVICE_NAME;
                    returnAfterACriteriaHasBeenSatisfied = true;
                    foundOneCriteria = true;
                }
            }

            if (false == foundOneCriteria)
            {
                oParamData = OMPage.getOptParam(oReadNM, OM_FIELD_ID.DEVICE_AKA);
                if (oParamData.Length != 0)
                {
                    criteriaType = OM_FIELD_ID.DEVICE_AKA;
                    returnAfterACriteriaHasBeenSatisfied = false;
                    foundOneCriteria = true;
                }
            }

            if (false == foundOneCriteria)
            {
                oParamData = OMPage.getOptParam(oReadNM, OM_FIELD_ID.GROUP_NAME);
                if (oParamData.Length != 0)
                {
                    criteriaType = OM_FIELD_ID.GROUP_NAME;
                    returnAfterACriteriaHasBeenSatisfied = false;
                    foundOneCriteria = true;
                }
            }

            if (false == foundOneCriteria)
            {
                oParamData = OMPage.getOptParam(oReadNM, OM_FIELD_ID.DEVICE_CATEGORY);
                if (oParamData.Length != 0)
                {
                    criteriaType = OM_FIELD_ID.DEVICE_CATEGORY;
                    returnAfterACriteriaHasBeenSatisfied = false;
                    foundOneCriteria = true;
                }
            }

            oEnum = oVerse.OMgetDeviceList().GetEnumerator();

            // allCriteriasAreNeeded works as the stop flag for a name match; for the other filters
            // the loop runs to the end of the device list.
            while (false == allCriteriasAreNeeded && oEnum.MoveNext())
            {
                dvInfo = (OMDeviceInfo)oEnum.Current;

                if (true == foundOneCriteria)
                {
                    switch (criteriaType)
                    {
                        case OM_FIELD_ID.DEVICE_NAME:
                            sName = dvInfo.OMgetDeviceName();
                            break;

                        case OM_FIELD_ID.DEVICE_AKA:
                            sName = dvInfo.OMgetAka();
                            break;

                        case OM_FIELD_ID.GROUP_NAME:
                            sName = dvInfo.OMgetGroupName();
                            break;

                        case OM_FIELD_ID.DEVICE_CATEGORY:
                            sName = dvInfo.OMgetCategory();
                            break;

                        default:
                            // foundOneCriteria is only true after one of the four ids above has
                            // been stored, so this branch needs criteriaType to hold some other
                            // value.
                            throw (OMErrors.OMcreate(7, this, "display_timer_info"));
                    }

                    // A device matches only when its field compares equal to the parameter text
                    // through CompareTo.
                    if (0 == oParamData.CompareTo(sName))
                    {
                        dumpThis = true;
                    }
                    else
                    {
                        dumpThis = false;
                    }
                }
                else
                {
                    dumpThis = true;
                }

                if (dumpThis)
                {
                    if (OMDeviceInfo.OMTIMER == dvInfo.OMgetType())
                    {
                        dumpSpecifiedDeviceInfo(dvInfo, oData);
                    }
                    // A name-filter match ends the scan even when the matched device is not a
                    // timer, so nothing is printed in that case.
                    if (returnAfterACriteriaHasBeenSatisfied)
                    {
                        allCriteriasAreNeeded = true;
                    }
                }
            }

            OMPage.appendText(oWriteMsg, oNM, oData.ToString());
        }

        //------------------------------------------------------------
        // dump the timer device information.

        protected internal virtual void dumpSpecifiedDeviceInfo(OMDeviceInfo oDvInfo, System.Text.StringBuilder oData)
        {
            // The caller in this file passes only devices whose type is OMTIMER, which the cast to
            // OMTimerDeviceInfo below relies on.
            long lFrequency = 0;
            OMStatus oStatus = null;
            OMTimerDeviceInfo dvInfo = null;

            oData.Append(" Device name : " + oDvInfo.OMgetDeviceName() + "\n");

            dvInfo = (OMTimerDeviceInfo)oDvInfo;
            oStatus = dvInfo.OMgetStatus();
            lFrequency = dvInfo.OMgetFrequency();

            // A missing status is reported as disabled, the same as a status that is not enabled.
            if (null != oStatus)
            {
                if (oStatus.OMisEnabled())
                {
                    oData.Append("                   State : enabled\n");
                }
                else
                {
                    oData.Append("                   State : disabled\n");
                }
            }
            else
            {
                oData.Append("                   State : disabled\n");
            }

            // The stored frequency is divided by 1000 before formatting; a value of 2500 becomes
            // 2.5, then is written in the form OMfmtDbl gives with argument 6.
            oData.Append("     Execution Frequency : " + OMMisc.OMfmtDbl((double)lFrequency / (double)1000, 6) + "\n");
            oData.Append("\n");
        } // dumpSpecifiedDeviceInfo
      } 
} 
