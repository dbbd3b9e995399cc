using ZenberixLicense = com.prideren.zenberix.ZenberixLicense;
using OMConfigSetting = com.prideren.zenberix.om.OMConfigSetting;
using OMConn = com.prideren.zenberix.om.OMConn;
using OMErrors = com.prideren.zenberix.om.OMErrors;
using OMException = com.prideren.zenberix.om.OMException;
using OMFieldDef = com.prideren.zenberix.om.OMFieldDef;
using OMLog = com.prideren.zenberix.om.OMLog;
using OMLogger = com.prideren.zenberix.om.OMLogger;
using OMNM = com.prideren.zenberix.om.OMNM;
using OMRequest = com.prideren.zenberix.om.OMRequest;
using OMResponse = com.prideren.zenberix.om.OMResponse;
using OMUtility = com.prideren.zenberix.om.OMUtility;
using ZenberixStreamEngine = com.prideren.zenberix.ose.ZenberixStreamEngine;
using RqCb = com.prideren.zenberix.ose.RqCb;
using RPConfig = com.prideren.rapi.RCONFIG;
using WatchCb = com.prideren.zenberix.ose.WatchCb;
using WatchInfo = com.prideren.zenberix.ose.WatchInfo;

namespace com.prideren.rapi
{
// -------------------------------------------------------------------------//
// base class for common data and methods for processing all responses
internal class BaseRqCtx
{
   protected internal virtual void redo(){}
}
}
